using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace mireTec.Shared
{
    
    [EdmEntityType(NamespaceName="mireTec.Shared", Name="Config")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public class Config : EntityObject
    {
        #region Factory Method
        
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        public static Config CreateConfig(string applicationName, string name, DateTime lastUpdated)
        {
            Config config = new Config();
            config.ApplicationName = applicationName;
            config.Name = name;
            config.LastUpdated = lastUpdated;
            return config;
        }

        #endregion

        public static Config Get(string applicationName, string name, UtilityDataModel context = null)
        {
            return UtilityDataModel.SmartContextFunc(context, ctx => ctx.Configs.FirstOrDefault(d => d.ApplicationName == applicationName && d.Name == name));
        }

        public static string GetValue(string applicationName, string name, UtilityDataModel context = null)
        {
            var config = Get(applicationName, name, context);
	        return config == null ? null : config.Value;
        }

        public static void Add(string applicationName, string name, object value, UtilityDataModel context)
        {
            var val = string.Empty;
            if (value != null)
                val = value.ToString();

            UtilityDataModel.SmartContextAction(context, (ctx) =>
            {
                var config = Get(applicationName, name, ctx);

                if (config == null)
                {
                    var application = Application.Get(applicationName, ctx);
                    if (application == null)
                        throw new ArgumentException("applicationName");

                    ctx.AddToConfigs(new Config
                    {
                        Application = application, ApplicationName = applicationName, Name = name, Value = val,
                        LastUpdated = DateTime.Now
                    });
                }
                else
                {
                    config.Value = val;
                    config.LastUpdated = DateTime.Now;
                }
            });
        }

        public static void Add(string applicationName, string name, object value)
        {
            UtilityDataModel.SmartContextAction(null, (ctx) =>
            {
                Add(applicationName, name, value, ctx);
                ctx.SaveAndRefreshDataModel(ctx.Configs, RefreshMode.ClientWins);
            });
        }

        #region CopyTo

        public void CopyTo(Config config)
        {
            config.ApplicationName = ApplicationName;
            config.LastUpdated = LastUpdated;
            config.Name = Name;
            config.Value = Value;
        }

        #endregion

        #region Equals

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof (Config)) return false;
            return Equals((Config) obj);
        }

        #endregion

        #region GetHashCode

        public override int GetHashCode()
        {
            return unchecked(((ApplicationName == null ? 0 : _ApplicationName.GetHashCode()) * 397) ^ (Name == null ? 0 : _Name.GetHashCode()));
        }

        #endregion

        public static void Remove(string applicationName, string name)
        {
            UtilityDataModel.SmartContextAction(null, (ctx) =>
            {
                var config = Get(applicationName, name, ctx);
                if (config != null)
                {
                    ctx.DeleteObject(config);
                    ctx.SaveAndRefreshDataModel(ctx.Configs, RefreshMode.ClientWins);
                }
            });
        }

        public static void Set(string applicationName, string name, string value)
        {
            UtilityDataModel.SmartContextAction(null, (ctx) =>
            {
                Set(applicationName, name, value, ctx);
                ctx.SaveChanges();
            });
        }

        public static void Set(string applicationName, string name, object value, UtilityDataModel context)
        {
            Add(applicationName, name, value, context);
        }

        #region ToString

        public override string ToString()
        {
            return string.Format("[{0}] {1} = {2}", ApplicationName, Name, Value);
        }

        #endregion

        #region Equals

        private bool Equals(Config config)
        {
            if (ReferenceEquals(null, config)) return false;
            if (ReferenceEquals(this, config)) return true;
            return Equals(config.ApplicationName, ApplicationName) && Equals(config.Name, Name);
        }

        #region Equality/Inequality

        public static bool operator ==(Config left, Config right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Config left, Config right)
        {
            return !Equals(left, right);
        }

        #endregion

        #endregion
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public string ApplicationName
        {
            get
            {
                return _ApplicationName;
            }
            set
            {
                this.ReportPropertyChanging("ApplicationName");
                this._ApplicationName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("ApplicationName");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private string _ApplicationName;
    
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                this._Name = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Name");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private string _Name;
    
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        [EdmScalarProperty()]
        [DataMember()]
        public string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                this.ReportPropertyChanging("Value");
                this._Value = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Value");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private string _Value;
    
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        [EdmScalarProperty(IsNullable=false)]
        [DataMember()]
        public DateTime LastUpdated
        {
            get
            {
                return _LastUpdated;
            }
            set
            {
                this.ReportPropertyChanging("LastUpdated");
                this._LastUpdated = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LastUpdated");
            }
        }
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        private DateTime _LastUpdated;

        #region Navigation Properties
    
        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationProperty("mireTec.Shared", "FK_ApplicationName", "Application")]
        public Application Application
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Application>("mireTec.Shared.FK_ApplicationName", "Application").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Application>("mireTec.Shared.FK_ApplicationName", "Application").Value = value;
            }
        }

        [GeneratedCode("System.Data.Entity.Design.EntityClassGenerator", "4.0.0.0")]
        [DataMember()]
        [Browsable(false)]
        public EntityReference<Application> ApplicationReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Application>("mireTec.Shared.FK_ApplicationName", "Application");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Application>("mireTec.Shared.FK_ApplicationName", "Application", value);
                }
            }
        }

        #endregion

	}
}
