/*
 * Maps an Entity Framework ObjectContext entity for a row keyed by a name, which also records an
 * install date and version. Static helpers look up, insert and delete rows through
 * UtilityDataModel's SmartContextFunc and SmartContextAction. Get takes an optional context so
 * that Remove can look up and delete in the same context, while Add and Remove pass null. Equality
 * and hashing go by Name alone, compared case-sensitively, and the == and != operators route
 * through them. Property setters report each write to the change tracker, and Configs exposes the
 * related Config rows.
 */
using System;
using System.Linq;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace mireTec.Shared
{
    /// <summary>
    /// IsReference = true lets DataContractSerializer keep shared references, so an Application and
    /// Config rows pointing back to it can serialize as one graph.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "mireTec.Shared", Name = "Application")]
    public class Application : EntityObject
    {
        /// <summary>
        /// Backing fields for the mapped scalar properties; write them only through the properties
        /// so the change tracker is notified.
        /// </summary>
        private string _Name;
        private DateTime _DateInstalled;
        private string _VersionInstalled;

        public Application()
        {
            
        }

        /// <summary>
        /// Runs the name lookup in the given context, or passes null on to SmartContextFunc when
        /// none is given; returns null when no row has that name.
        /// </summary>
        public static Application Get(string name, UtilityDataModel context = null)
        {
            return UtilityDataModel.SmartContextFunc(context, ctx => (from d in ctx.Applications where d.Name == name select d).FirstOrDefault());
        }

        public static Application Add(string applicationName, string version)
        {
            // Inserts only when the name is missing. An existing row comes back unchanged, so for
            // an application already stored the version argument is ignored and DateInstalled
            // keeps the first insert time.
            return UtilityDataModel.SmartContextFunc(null, ctx =>
                                                        {
                                                            var app = (from a in ctx.Applications where a.Name == applicationName select a).FirstOrDefault();

                                                            if (app == null)
                                                            {
                                                                // DateInstalled is stamped with the local clock at
                                                                // insert time.
                                                                app = CreateApplication(applicationName, DateTime.Now, version);
                                                                ctx.AddToApplications(app);
                                                                ctx.SaveAndRefreshDataModel(ctx.Applications, RefreshMode.ClientWins);
                                                                // Detaching after the save leaves the new entity
                                                                // untracked by ctx when returned; an existing row
                                                                // found above is returned without this step.
                                                                ctx.Detach(app);
                                                            }

                                                            return app;
                                                        });
        }

        #region Overrides of Object

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type test, so an instance of a derived type never equals an Application
            // even with the same Name.
            if (obj.GetType() != typeof(Application)) return false;
            return Equals((Application)obj);
        }

        public override int GetHashCode()
        {
            // Hashes the same Name value that equality uses, case-sensitively, so "Player" and
            // "player" hash differently, matching Equals treating them as different; a null Name
            // hashes to 0.
            return Name == null ? 0 : _Name.GetHashCode();
        }

        public static void Remove(string applicationName)
        {
            // Passes ctx into Get so the entity found is tracked by the same context that deletes
            // it, as DeleteObject requires. A missing name does nothing and saves nothing.
            UtilityDataModel.SmartContextAction(null,ctx => 
                                                    {
                                                        var app = Get(applicationName, ctx);

                                                        if (app != null)
                                                        {
                                                            ctx.DeleteObject(app);
                                                            ctx.SaveAndRefreshDataModel(ctx.Applications, RefreshMode.ClientWins);
                                                        }
                                                    });
        }

        private bool Equals(Application application)
        {
            if (ReferenceEquals(null, application)) return false;
            if (ReferenceEquals(this, application)) return true;

            // The static object.Equals on two strings compares them ordinally and
            // case-sensitively, and treats two null names as equal.
            return Equals(application.Name, Name);
        }

        public static bool operator ==(Application left, Application right)
        {
            // With two arguments this resolves to the static object.Equals. That returns true for
            // the same reference or two nulls and false when one side is null, and otherwise calls
            // the Equals(object) override. Its reference test does not use this operator, so there
            // is no recursion.
            return (Equals(left, right));
        }

        public static bool operator !=(Application left, Application right)
        {
            return (!Equals(left, right));
        }

        #endregion

        /// <summary>
        /// Builds an unattached instance; it joins no context until passed to AddToApplications.
        /// </summary>
        public static Application CreateApplication(string name, DateTime dateInstalled, string versionInstalled)
        {
            return new Application
                       {
                           Name = name,
                           DateInstalled = dateInstalled,
                           VersionInstalled = versionInstalled
                       };
        }

        /// <summary>
        /// Name is the entity key. SetValidValue with false throws on null because the column is
        /// not nullable.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                // ReportPropertyChanging must come before the write and ReportPropertyChanged
                // after it, so the change tracker sees the old and new values.
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }

        [EdmScalarProperty(IsNullable = false)]
        [DataMember]
        public DateTime DateInstalled
        {
            get { return _DateInstalled; }
            set
            {
                ReportPropertyChanging("DateInstalled");
                _DateInstalled = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DateInstalled");
            }
        }

        [DataMember]
        [EdmScalarProperty(IsNullable = false)]
        public string VersionInstalled
        {
            get { return _VersionInstalled; }
            set
            {
                ReportPropertyChanging("VersionInstalled");
                _VersionInstalled = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("VersionInstalled");
            }
        }

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the collection out of XML and SOAP serialization, while
        /// DataMember keeps it in data-contract output.
        /// </summary>
        [EdmRelationshipNavigationProperty("mireTec.Shared", "FK_ApplicationName", "Config")]
        [SoapIgnore]
        [XmlIgnore]
        [DataMember]
        public EntityCollection<Config> Configs
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Config>("mireTec.Shared.FK_ApplicationName", "Config"); }
            set
            {
                // A null assignment is ignored and the current related collection stays; a
                // non-null one is installed through InitializeRelatedCollection.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Config>("mireTec.Shared.FK_ApplicationName", "Config", value);
                }
            }
        }
    }
}
