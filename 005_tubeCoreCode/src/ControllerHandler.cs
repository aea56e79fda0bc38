/*
 * Bridges a DLNA content-directory controller to the Media Center UI: the constructor stores the
 * DLNA service and owner, creates the Items data set and calls Initialize, which builds a
 * ViewHandler and ContentDirectoryController and subscribes to the controller's events. Every
 * handler queues its work through InvokeDeferredAction, so changes to Items, pages and the busy
 * flag happen on the application thread rather than on the thread raising the event. Invoke sends
 * a view request for DLNA.Device and Owner to the ViewHandler. With the parameterless constructor,
 * DLNA, Owner and Items must be set and Initialize called before the controller raises events,
 * since the handlers read them when they run.
 */
using System;
using System.ComponentModel;
using System.Threading;
using mireTec.DLNA.MediaReceiver.Controllers;
using mireTec.DLNA.MediaReceiver.Models.EventArgs;
using mireTec.DLNA.MediaReceiver.Models.LegacyEntities;
using mireTec.Shared;

namespace tubeCore.Code
{
    using Microsoft.MediaCenter.UI;
    using OpenSource.UPnP;

    internal class ControllerHandler : IControllerHandler
    {
        /// <summary>
        /// Counter touched only through the deferred handlers: each ParseBegin and ParseEnd adds
        /// one, and opening a container resets it to 1.
        /// </summary>
        private int _parsingIncrement;

        public ControllerHandler()
        {
        }

        public ControllerHandler(DLNA dlna, ModelItem owner, UPnPDevice device)
        {
            DLNA = dlna;
            Owner = owner;
            // The data set is owned by the same ModelItem as this handler; the add and clear
            // handlers below fill and empty it.
            Items = new ArrayListDataSet(owner);
            Initialize(device);
        }

        public void Initialize(UPnPDevice device)
        {
            Logger.Trace0("enter.");

            Handler = new ViewHandler();
            Controller = new ContentDirectoryController(Handler, true, device);

            // A UserState that is not a GalleryPage makes the handler return without navigating,
            // because the `as` cast yields null.
            Controller.OpenAVItemView += (sender, args) => InvokeDeferredAction(() =>
                {
                    var page = args.UserState as GalleryPage;
                    if (page == null)
                    {
                        return;
                    }

                    page.Description = args.Name;
                    Application.Current.IsBusy = true;
                    Application.Current.GoToAVItemGallery(page);
                });

            Controller.OpenContainerView += (sender, args) =>
                {
                    try
                    {
                        // This cast runs on the event thread, inside the try. A UserState of
                        // another type throws InvalidCastException, which is logged, and nothing
                        // is queued. A null UserState passes the cast and is then rejected by the
                        // type check inside the deferred action.
                        var page = (GalleryPage)args.UserState;

                        InvokeDeferredAction(() =>
                        {
                            if (!(args.UserState is GalleryPage))
                            {
                                return;
                            }

                            page.Description = args.Name;
                            Application.Current.IsBusy = true;
                            Application.Current.GoToGallery(page);
                            // Resetting to 0 and then incrementing leaves the counter at 1 each
                            // time a container view opens.
                            _parsingIncrement = 0;
                            Interlocked.Increment(ref _parsingIncrement);
                        });
                    }
                    catch (Exception ex)
                    {
                        Logger.TraceErr(ex);
                    }
                };

            Controller.ParseBegin += (sender, args) => InvokeDeferredAction(() =>
                {
                    Interlocked.Increment(ref _parsingIncrement);
                    Application.Current.IsBusy = true;
                });

            Controller.ParseEnd += (sender, args) => InvokeDeferredAction(() =>
                {
                    Interlocked.Increment(ref _parsingIncrement);
                    Application.Current.IsBusy = false;
                });

            Controller.AddContainerToView += (sender, e) => InvokeDeferredAction(() =>
                {
                    Items.Add(DLNA.CreateDirectoryGalleryItem(Owner, e.Container));
                });

            // Only video items reach the view; others are dropped before anything is queued.
            Controller.AddItemToView += (sender, e) =>
                {
                    if (!e.Item.IsVideo)
                    {
                        return;
                    }

                    // The item is converted on the event's thread using the application model;
                    // only the Add into Items is deferred to the application thread.
                    var avItem = AVItem.HuluProcessing(e.Item, Application.Current.Model);
                    InvokeDeferredAction(() => Items.Add(DLNA.CreateAVItemGalleryItem(Owner, avItem)));
                };

            Controller.ClearView += (sender, e) => InvokeDeferredAction(() => Items.Clear());

            Controller.ItemActivated += (sender, e) => InvokeDeferredAction(() =>
            {
                DLNA.ActivateItem(e.Item);
            });

            Logger.Trace0("exit.");
        }

        /// <summary>
        /// The action travels as DeferredInvoke's data object and is cast back in DeferredAction,
        /// so a single static callback serves every handler.
        /// </summary>
        private static void InvokeDeferredAction(Action action)
        {
            Microsoft.MediaCenter.UI.Application.DeferredInvoke(DeferredAction, action);
        }

        private static void DeferredAction(object data)
        {
            // Exceptions from a queued action are logged here instead of escaping into the UI
            // dispatcher.
            try
            {
                var action = (Action)data;
                if (action != null)
                {
                    action.Invoke();
                }
            }
            catch (Exception ex)
            {
                Logger.TraceErr(ex);
            }
        }

        public void Invoke()
        {
            // Builds a request from the DLNA service's device and this handler's owner.
            Invoke(new RequestViewEventArgs(DLNA.Device, Owner));
        }

        public void Invoke(RequestViewEventArgs e)
        {
            Handler.Invoke(e);
        }

        private ContentDirectoryController Controller { get; set; }

        private ViewHandler Handler { get; set; }

        public ArrayListDataSet Items { get; set; }

        public DLNA DLNA { private get; set; }

        public ModelItem Owner { private get; set; }
    }
}
