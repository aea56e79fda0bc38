/*
 * Binds a list of string choices to a registry value: the chosen option starts at the stored
 * value, and each change of choice writes it back as a string.
 */
using System;
using System.Collections.Generic;
using Microsoft.MediaCenter.UI;
using Microsoft.Win32;
using mireTec.Shared;

namespace tubeCore.Code
{
    public class ListRegistryValueCommand : RegistryValueCommand
    {
        public ListRegistryValueCommand(string name, string description, RegistryKey key, string registryValueName, IList<string> choices)
            : base(name, description, key, registryValueName, eRegistryValueType.String, true)
        {
            // The choices object must also implement the non-generic IList, as List<string> and
            // string arrays do, or this cast throws.
            Choices = new Choice{Options = (System.Collections.IList)choices};
            Choices.ChosenChanged += ChoicesOnChosenChanged;
            // The handler is already attached, so a successful set that changes the choice writes
            // it back to the registry. If the stored value is rejected, the error is logged and
            // the default choice stays.
            try
            {
                Choices.Chosen = StringValue;
            }
            catch (Exception e)
            {
                Logger.TraceErr(e);
            }
        }

        private void ChoicesOnChosenChanged(object sender, EventArgs args)
        {
            StringValue = (string) Choices.Chosen;
        }

        public string StringValue
        {
            get { return (string)Key.GetValue(RegistryValueName, string.Empty); }
            set { Key.SetValue(RegistryValueName, value, Kind); }
        }

        public Choice Choices { get; private set; }
    }
}
