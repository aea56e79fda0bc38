/*
 * Turns view requests from a media receiver UI into ContentDirectory browses of a UPnP device and
 * reports the results back as events. Each request arrives through the view's ViewRequested event,
 * and SetView acts on the type of its item: null shows the device view, a device or container is
 * browsed, and an item is raised as activated. Device and container browses are put on a threaded
 * action queue, where BrowseAndParse fetches the DIDL text, parses it, and raises open-view,
 * add-to-view and completion events as entries arrive. Opened containers can be recorded on a view
 * stack, and Device is replaced when a queued device browse starts. Dispose detaches from the view
 * and disposes the queue.
 */
namespace mireTec.DLNA.MediaReceiver.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;

    using OpenSource.UPnP;

    using mireTec.DLNA.MediaReceiver.Models;
    using mireTec.DLNA.MediaReceiver.Models.EventArgs;
    using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
    using mireTec.Shared;
    using mireTec.Shared.Interfaces;

    public class ContentDirectoryController : IDisposable
    {
        #region Events

        // -- AddContainerToView

        public event EventHandler<AddContainerToViewEventArgs> AddContainerToView;

        // -- AddItemToView

        public event EventHandler<AddItemToViewEventArgs> AddItemToView;

        // -- OpenContainerView

        public event EventHandler<OpenContainerViewEventArgs> OpenContainerView;

        // -- OpenAVItemView

        public event EventHandler<OpenAVItemViewEventArgs> OpenAVItemView;

        // -- OpenDeviceView

        public event EventHandler<OpenDeviceViewEventArgs> OpenDeviceView;

        // -- ClearView

        public event EventHandler<EventArgs> ClearView;

        // -- ItemActivated

        public event EventHandler<ItemActivatedEventArgs> ItemActivated;

        // -- ChangeView

        public event EventHandler<ChangeViewEventArgs> ChangeView;

        // -- AddingItemsComplete

        public event EventHandler<AddingItemsCompleteEventArgs> AddingItemsComplete;

        // -- OnParseBegin

        public event EventHandler<ParseBeginEventArgs> ParseBegin;

        // -- OnParseEnd

        public event EventHandler<ParseEndEventArgs> ParseEnd;

        // -- BrowseResultsReceived

        public event EventHandler<BrowseResultsReceivedEventArgs> BrowseResultsReceived;

        #endregion Events

        /// <summary>
        /// The view whose ViewRequested event drives this controller; it is kept so Dispose can
        /// unsubscribe from the same instance.
        /// </summary>
        private readonly IMediaReceiverView _mediaReceiverView;

        private bool _disposed;

        /// <summary>
        /// Delegates with the view stack enabled and no device, so Device stays null until a queued
        /// device browse sets it.
        /// </summary>
        public ContentDirectoryController(IMediaReceiverView view)
            : this(view, false, null)
        {
        }

        /// <summary>
        /// Overwritten by each DIDL.Parse callback with the entry just received, so after a browse
        /// it holds the last container or item parsed.
        /// </summary>
        private AVItemBase _lastReceivedItem;

        /// <summary>
        /// The controller subscribes to view.ViewRequested until it is disposed.
        /// </summary>
        public ContentDirectoryController(IMediaReceiverView view, bool disableViewStack, UPnPDevice device)
        {
            // The device may be null, so its name is only read when one is given.
            if (device != null) Logger.Trace0(" Device {0} enter.", device.FriendlyName);
            else Logger.Trace0(" NO DEVICE enter.");
            try
            {
                _mediaReceiverView = view;
                // Subscribing here means requests can reach SetView as soon as this line runs; a
                // null view throws here, and the catch below logs and rethrows.
                _mediaReceiverView.ViewRequested += OnViewRequested;
                Model = MediaServerModel.GetInstance();
                // The parameter is negated: passing true disables the stack and leaves ViewStack
                // null.
                IsViewStackEnabled = !disableViewStack;
                Device = device;
                if (IsViewStackEnabled)
                {
                    ViewStack = new Stack<ViewItem>();
                }
                // Every device and container browse runs through this queue at BelowNormal
                // priority instead of on the thread that raised the view request.
                ActionQueue = new ThreadedActionQueue<ViewItem>("Controller Events", ThreadPriority.BelowNormal);
            }
            catch (Exception ex)
            {
                // Logged and rethrown, so a failed construction still reaches the caller.
                Logger.TraceErr(ex);
                throw;
            }
            Logger.Trace0(" exit.");
        }

        /// <summary>
        /// Protected and settable, so a derived class can swap in its own queue implementation;
        /// Dispose disposes whatever queue is set here.
        /// </summary>
        protected IThreadedActionQueue<ViewItem> ActionQueue { get; set; }

        /// <summary>
        /// Holds the raw text of the last non-empty browse; it is assigned before
        /// BrowseResultsReceived is raised, so handlers can read it here too.
        /// </summary>
        public string BrowseResults { get; private set; }

        /// <summary>
        /// Set once in the constructor from MediaServerModel.GetInstance; its ContentDirectory
        /// actions do the Browse call and create the control point.
        /// </summary>
        private MediaServerModel Model { get; set; }

        /// <summary>
        /// Null when the view stack is disabled; every use is guarded by IsViewStackEnabled.
        /// </summary>
        private Stack<ViewItem> ViewStack { get; set; }

        public ViewItem[] CurrentViewStack
        {
            get
            {
                if (IsViewStackEnabled)
                {
                    // Stack.ToArray returns the most recently pushed container first, so index 0
                    // is the current view.
                    return ViewStack.ToArray();
                }
                throw new NotSupportedException("The ViewStack has been disabled so this property is not supported.");
            }
        }

        /// <summary>
        /// Changed by the queued action that ViewDeviceItems enqueues, so its value depends on
        /// which queued browse has already run.
        /// </summary>
        public UPnPDevice Device { get; private set; }

        public bool IsViewStackEnabled { get; private set; }

        /// <summary>
        /// This raiser and the add-item, clear, activation and device raisers rethrow a handler's
        /// exception after logging, which aborts the browse that called them.
        /// </summary>
        private void OnAddContainerToView(AVItemCollection item, object userState)
        {
            Logger.Trace0(" enter.");
            try
            {
                if (AddContainerToView != null)
                {
                    AddContainerToView(this, new AddContainerToViewEventArgs(item, userState));
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw;
            }
            Logger.Trace0("exit.");
        }

        private void OnAddItemToView(AVItem item, object userState)
        {
            Logger.Trace0("enter.");
            try
            {
                if (AddItemToView != null)
                {
                    AddItemToView(this, new AddItemToViewEventArgs(item, userState));
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw;
            }
            Logger.Trace0(" exit.");
        }

        private void OnBrowseResultsReceived(string browseResults, object userState)
        {
            Logger.Trace0("enter.");
            try
            {
                // Stored before the event is raised; unlike most raisers here, this one only logs
                // a handler's exception, so the browse goes on to parsing.
                BrowseResults = browseResults;
                if (BrowseResultsReceived != null)
                {
                    BrowseResultsReceived(this, new BrowseResultsReceivedEventArgs(browseResults, userState));
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
            }
            Logger.Trace0("exit.");
        }

        private void OnClearView()
        {
            Logger.Trace0("enter.");
            try
            {
                if (ClearView != null)
                {
                    ClearView(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw;
            }
            Logger.Trace0("exit.");
        }

        private void OnItemActivated(AVItem item, object userState)
        {
            Logger.Trace0(" enter.");
            try
            {
                if (ItemActivated != null)
                {
                    ItemActivated(this, new ItemActivatedEventArgs(item, userState));
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw;
            }
            Logger.Trace0(" exit.");
        }

        /// <summary>
        /// A handler's exception is only logged here, so a failing open-view handler does not stop
        /// items from being added.
        /// </summary>
        private void OnOpenAVItemView(string viewName, object parent, AVItemBase firstItem, object userState)
        {
            Logger.Trace0("enter.");
            try
            {
                if (OpenAVItemView != null)
                {
                    OpenAVItemView(this, new OpenAVItemViewEventArgs(viewName, parent, firstItem, userState));
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
            }
            Logger.Trace0("exit.");
        }

        private void OnOpenContainerView(string viewName, object parent, AVItemBase firstItem, object userState)
        {
            Logger.Trace0("enter.");
            try
            {
                if (OpenContainerView != null)
                {
                    OpenContainerView(this, new OpenContainerViewEventArgs(viewName, parent, firstItem, userState));
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
            }
            Logger.Trace0("exit.");
        }

        private void OnViewDevices(object userState)
        {
            Logger.Trace0(" enter.");
            try
            {
                // The view is cleared before the device view opens, and this whole path runs at
                // once on the calling thread, not through the action queue.
                OnClearView();
                if (OpenDeviceView != null)
                {
                    OpenDeviceView(this, new OpenDeviceViewEventArgs(Device, userState));
                }
                // The control point is created after OpenDeviceView handlers have run, so they are
                // already attached when devices start to appear.
                Model.Actions.ContentDirectory.OnCreateControlPoint();
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw;
            }
            Logger.Trace0(" exit.");
        }

        private void OnViewRequested(object sender, RequestViewEventArgs e)
        {
            Logger.Trace0(" enter.");
            // Null event args are ignored rather than treated as a request for the device view.
            if (e != null)
            {
                SetView(e.Item, e.UserState);
            }
            Logger.Trace0(" exit.");
        }

        /// <summary>
        /// Resolves item to an object id, display name, parent and path, browses it on Device, then
        /// raises events as parsed entries arrive. For root "0" on a device named NAS, with '/' as
        /// the separator, the parent path is "/NAS", a child container Music gets "/NAS/Music", and
        /// browsing Music later gives its items "/NAS/Music/&lt;title&gt;".
        /// </summary>
        private void BrowseAndParse(object item, object userState)
        {
            string name = string.Empty;
            var objectId = string.Empty;
            object parent = null;
            var parentPath = string.Empty;

            var stopwatch = Utility.Watch(null);

            Logger.Trace0(" enter.");
            try
            {
                if (ParseBegin != null)
                {
                    Logger.TraceInfo("ParseBegin");
                    // ParseBegin, AddingItemsComplete and ParseEnd are raised with Device as
                    // sender, not this controller.
                    ParseBegin(Device, new ParseBeginEventArgs(item, userState));
                }

                // These locals are updated inside the parse callbacks; the checks after DIDL.Parse
                // see only callbacks that ran before it returned.
                bool gotFirstItem = false;
                var count = 0;
                // example conversions

                // from AVItemCollection
                var itemCollection = item as AVItemCollection;
                if (itemCollection != null)
                {
                    objectId = itemCollection.Id;
                    name = itemCollection.Title;
                    parent = itemCollection;
                    parentPath = itemCollection.Path;
                }

                // from string
                if (item is string)
                {
                    // Any string is taken as an object id, but only "0" fills name, parent and
                    // path from Device; other strings leave parent null and parentPath empty, so
                    // child paths become a separator plus the title.
                    objectId = (string)item;
                    if (objectId == "0")
                    {
                        name = Device.FriendlyName;
                        parent = Device;
                        parentPath = Path.DirectorySeparatorChar + Device.FriendlyName;
                    }
                }

                if (string.IsNullOrEmpty(objectId))
                {
                    // Reached when item is neither a container nor a string, or when its id is
                    // empty; the outer catch logs and rethrows.
                    throw new ArgumentException("item is not valid: " + item);
                }

                // the above conversions do not guarantee a valid ObjectId - this is needed for the Browse action
                Logger.TraceInfo("Browse data from {0}:{1}", Device.FriendlyName, objectId);
                var browseResults = Model.Actions.ContentDirectory.Browse(objectId, Device, 0, 0);
                
                Logger.Trace0("Data return from browse: {0}", browseResults);
                Logger.TraceInfo("{0} characters returned from {1}", browseResults.Length, Device.FriendlyName);

                bool isContainer = false;
                // An empty result skips parsing, leaves count at 0, and falls through to the
                // placeholder below.
                if (!string.IsNullOrEmpty(browseResults))
                {
                    OnBrowseResultsReceived(browseResults, userState);
                    Logger.TraceInfo("Parsing data from {0}", Device.FriendlyName);
                    try
                    {
                        DIDL.Parse(browseResults,
                                   Device,
                                   (sender, args) =>
                                       {
                                           
                                           _lastReceivedItem = args.ItemCollection; // for debugging  
                                           // The first entry decides which open-view event fires;
                                           // isContainer is true only when that first entry is a
                                           // container, even if later entries are items.
                                           if (!gotFirstItem)
                                           {
                                               gotFirstItem = true;
                                               isContainer = true;
                                               OnOpenContainerView(name, parent, args.ItemCollection, userState);
                                           }
                                           // The path is set before AddContainerToView is raised,
                                           // and is what a later browse of this container uses as
                                           // its parentPath.
                                           args.ItemCollection.Path = parentPath + Path.DirectorySeparatorChar + args.ItemCollection.Title;
                                           OnAddContainerToView(args.ItemCollection, userState);
                                           count++;
                                       },
                                   (sender, args) =>
                                       {
                                           _lastReceivedItem = args.Item; // for debugging
                                           if (!gotFirstItem)
                                           {
                                               gotFirstItem = true;
                                               OnOpenAVItemView(name, parent, args.Item, userState);
                                           }

                                           // As for containers, an item's Path is set before
                                           // AddItemToView is raised, so a handler reading it
                                           // sees the final value.
                                           args.Item.Path = parentPath + Path.DirectorySeparatorChar + args.Item.Title;
                                           OnAddItemToView(args.Item, userState);
                                           count++;
                                       });
                    }
                    catch (Exception)
                    {
                        // Logged and rethrown; the outer catch logs the exception itself and
                        // rethrows it again.
                        Logger.TraceInfo("DIDL.Parse");
                        throw;
                    }
                   
                }

                // When nothing was parsed, a container view is still opened with AVItem.Empty and
                // the DIDL.NoItems entry is added, so the view is not left empty.
                if (count == 0)
                {
                    Logger.TraceInfo("No usable data from {0}", Device.FriendlyName);
                    OnOpenContainerView(name, parent, AVItem.Empty, userState);
                    OnAddItemToView(DIDL.NoItems, userState);
                }

                if (AddingItemsComplete != null)
                {
                    Logger.TraceInfo("OnAddingItemsComplete");
                    AddingItemsComplete(Device, new AddingItemsCompleteEventArgs(userState));
                }

                if (ParseEnd != null)
                {
                    Logger.TraceInfo("OnParseEnd");
            
                    // isContainer tells handlers whether the view was opened as a container view
                    // or an item view.
                    ParseEnd(Device, new ParseEndEventArgs(isContainer, item, userState));
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw;
            }
            Logger.Trace0("exit.");
            Utility.Logwatch(stopwatch, "");

        }

        /// <summary>
        /// The checks are separate ifs, so every type is tested; a non-null item of any other type
        /// does nothing. Null and AVItem are handled at once, while devices and containers are
        /// queued.
        /// </summary>
        private void SetView(object item, object userState)
        {
            Logger.Trace0(" enter.");
            try
            {
                // from no item
                if (item == null)
                {
                    OnViewDevices(userState);
                }

                // from UPnPDevice
                if (item is UPnPDevice)
                {
                    ViewDeviceItems((UPnPDevice)item, userState);
                }

                if (item is DIDL)
                {
                    // A DIDL item is rejected with an exception, which is logged and rethrown to
                    // whoever raised ViewRequested.
                    throw new ArgumentException("DIDLs no longer accepted as Views.");
                }

                // from AVItemCollection
                if (item is AVItemCollection)
                {
                    ViewContainerItems((AVItemCollection)item, userState);
                }

                // from AVItem
                if (item is AVItem)
                {
                    OnItemActivated((AVItem)item, userState);
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw;
            }
            Logger.Trace0(" exit.");
        }

        private void ViewContainerItems(AVItemCollection container, object userState)
        {
            Logger.Trace0("enter.");
            try
            {

                // The view item records the container's ParentId together with the container and
                // the caller's state.
                ViewItem viewItem = new ViewItem(container.ParentId, container, userState);


                if (IsViewStackEnabled)
                {
                    // Pushed before any event is raised, so ChangeView handlers reading
                    // CurrentViewStack see this container on top.
                    ViewStack.Push(viewItem);
                }

                if (ChangeView != null)
                {
                    ChangeView(this, new ChangeViewEventArgs(viewItem));
                }


                // Clearing runs on the caller's thread before the browse is queued, so old
                // contents are removed before any new item events arrive.
                OnClearView();


                // The browse only runs when the queue reaches it, so this method returns before
                // any items are added; container and userState are captured for that later run.
                ActionQueue.Enqueue(o =>
                {
                    BrowseAndParse(container, userState);
                });
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw;
            }
            Logger.Trace0("exit.");
        }

        private void ViewDeviceItems(UPnPDevice device, object userState)
        {
            Logger.Trace0("enter.");
            try
            {
                // Device is replaced when the queued browse runs, so browses queued before it
                // still query the device they were made for.
                ActionQueue.Enqueue(o =>
                {
                    Device = device;
                    // The root id "0" makes BrowseAndParse take its name, parent and path from the
                    // device just set.
                    BrowseAndParse("0", userState);
                });
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
                throw;
            }
            Logger.Trace0("exit.");
        }

        /// <summary>
        /// Repeat calls are ignored. The view is let go and the action queue is released.
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
                // Unsubscribing first stops new view requests from queueing work onto the queue
                // that is disposed next.
                _mediaReceiverView.ViewRequested -= OnViewRequested;
                if (ActionQueue != null) ActionQueue.Dispose();
            }
        }


        /// <summary>
        /// Gets or sets the string to be used by the application for the "User-Agent" header when it interacts with the MediaServer.
        /// </summary>
        /// <value>The user agent.</value>
        public string UserAgent { get; set; }
    }
}
