using System;
using Microsoft.MediaCenter.UI;
using Microsoft.Win32;

namespace tubeCore.Code
{
   /// <summary>
   /// A boolean registry value. Displays as a combo box with a yes and a no choice.
   /// </summary>
   public class BooleanRegistryValueCommand : RegistryValueCommand
   {
      public BooleanRegistryValueCommand( string name, string description, RegistryKey key, string registryValueName )
         : base( name, description, key, registryValueName, eRegistryValueType.Boolean, true )
      {
         Choice = new BooleanChoice( this, Name );
         Choice.ChosenChanged += ChoiceOnChosenChanged;
         // Setting Chosen after subscribing raises ChosenChanged, which may write the current
         // value straight back to the registry.
         Choice.Chosen = BooleanValue;
      }

      private void ChoiceOnChosenChanged( object sender,
                                          EventArgs args )
      {
         BooleanValue = Convert.ToBoolean( Choice.Chosen );
      }

      /// <summary>
      /// Gets and sets the value that the <see cref="Choice"/> object uses.
      /// </summary>
      public bool BooleanValue
      {
         get
         {
            // A missing value reads as 0, which is false. A value stored as something other than a
            // DWORD makes this cast throw.
            var v
               = (int)Key.GetValue( RegistryValueName, 0 );
            return Convert.ToBoolean( v );
         }

         set
         {
            // Kind is DWORD here, so the bool is written as a DWORD value.
            Key.SetValue( RegistryValueName, value, Kind );
         }
      }

      public BooleanChoice Choice { get; private set; }
   }
}
