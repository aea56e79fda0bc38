/*
 * Supplies four fixed card names, as shared objects and as fresh lists, and a registry-backed
 * setting command that the boolean and text setting commands derive from. A RegistryValueCommand
 * picks, once in its constructor, the RegistryValueKind used for every later write, based on its
 * declared value type. Value then reads the key with a default that depends on the type, and
 * writes back through that kind. TextRegistryValueCommand wraps one string value in an
 * EditableText: it fills the editor from the registry when built and writes the editor's text back
 * only when the editor raises Submitted.
 */
using System;
using System.Collections.Generic;
using Microsoft.MediaCenter.UI;
using Microsoft.Win32;

namespace tubeCore.Code
{
   /// <summary>
   /// A name with an optional image, exposed through INameImagePair; ToString returns the name, so
   /// any text rendering of the object gives the card name.
   /// </summary>
   public class CreditCardType : INameImagePair
   {
      public CreditCardType( string name )
         : this( name, null )
      {
      }

      public CreditCardType( string name, Image image )
      {
         Name = name;
         Image = image;
      }

      public string Name { get; private set; }
      public Image Image { get; private set; }

      public override string ToString()
      {
         return Name;
      }
   }

   public class CreditCardTypeList
   {
      #region Credit Card Types

      /// <summary>
      /// Filled on the first read of CreditCardTypes and reused after that, so every caller gets
      /// the same list instance and sees any change made to it.
      /// </summary>
      private static List<CreditCardType> _creditCardTypes;

      public static List<CreditCardType> CreditCardTypes
      {
         get
         {
            if ( _creditCardTypes == null )
            {
               _creditCardTypes = CreateList();
            }
            return _creditCardTypes;
         }
      }

      /// <summary>
      /// Builds a new list on each call, so changing the result does not affect CreditCardTypes;
      /// names and order match CreateStringList.
      /// </summary>
      public static List<CreditCardType> CreateList()
      {
         var creditCardTypes
            = new List<CreditCardType>
                 {
                    new CreditCardType( "MasterCard" ),
                    new CreditCardType( "Visa" ),
                    new CreditCardType( "Amex" ),
                    new CreditCardType( "Discover" )
                 };

         return creditCardTypes;
      }

      /// <summary>
      /// Plain-name counterpart of CreateList in the same order, so an index picks the same card in
      /// either list.
      /// </summary>
      public static List<string> CreateStringList()
      {
         var creditCardTypesStrings
            = new List<string>
                 {
                    "MasterCard",
                    "Visa",
                    "Amex",
                    "Discover"
                 };

         return creditCardTypesStrings;
      }
      #endregion
   }

   public class RegistryValueCommand : Command, IRegistryValue
   {
      public RegistryValueCommand( string name,
                                   string description,
                                   RegistryKey key,
                                   string registryValueName,
                                   eRegistryValueType type,
                                   bool visible )
      {
         Name = name;
         Description = description;
         Key = key;
         RegistryValueName = registryValueName;
         Type = type;

         // Boolean and UInt both map to DWord and String to String; Enum throws
         // NotImplementedException and any other value throws ArgumentOutOfRangeException, so an
         // unsupported type never produces an object.
         switch ( Type )
         {
            case eRegistryValueType.Boolean:
               Kind = RegistryValueKind.DWord;
               break;
            case eRegistryValueType.String:
               Kind = RegistryValueKind.String;
               break;
            case eRegistryValueType.Enum:
               throw new NotImplementedException( "Enum value type is not implemented." );
            case eRegistryValueType.UInt:
               Kind = RegistryValueKind.DWord;
               break;
            default:
               throw new ArgumentOutOfRangeException();
         }

         Visible = visible;
      }

      /// <summary>
      /// Every write here and in the subclasses goes through this, so each setter stores data in
      /// the kind chosen by the constructor.
      /// </summary>
      protected RegistryValueKind Kind { get; set; }
      #region IRegistryValue Members

      public string Name { get; private set; }
      public string Description { get; private set; }
      public RegistryKey Key { get; private set; }
      public string RegistryValueName { get; private set; }
      public eRegistryValueType Type { get; private set; }
      public bool Visible { get; set; }

      /// <summary>
      /// Returns the value appropriate for the registry value type.
      /// </summary>
      public object Value
      {
         get
         {
            object value;
            switch ( Type )
            {
               // A missing value reads as 0 and so as false; any nonzero DWORD, such as 2, reads
               // as true.
               case eRegistryValueType.Boolean:
                  int v
                     = (int)Key.GetValue( RegistryValueName, 0 );
                  value = Convert.ToBoolean( v );
                  break;

               case eRegistryValueType.String:
                  value = Key.GetValue( RegistryValueName, string.Empty );
                  break;
               case eRegistryValueType.Enum:
                  throw new NotImplementedException( "Enum value type is not implemented." );
               // A missing value returns the default uint.MaxValue as a uint, while a stored DWORD
               // comes back from RegistryKey.GetValue boxed as int, so a stored 4294967295 reads
               // as -1.
               case eRegistryValueType.UInt:
                  Kind = RegistryValueKind.DWord;
                  value = Key.GetValue( RegistryValueName, uint.MaxValue);
                  break;

               default:
                  throw new ArgumentOutOfRangeException();
            }

            return value;
         }

         set
         {
            // Writes the object it is given using Kind; a uint, such as the missing value's
            // uint.MaxValue, goes in as the DWORD of the same bits.
            Key.SetValue( RegistryValueName, value is uint ? unchecked( (int)(uint)value ) : value, Kind );
         }
      }

      #endregion
   }

   public class TextRegistryValueCommand : RegistryValueCommand
   {
      /// <summary>
      /// Passing String makes Kind RegistryValueKind.String for the writes in TextValue.
      /// </summary>
      public TextRegistryValueCommand( string name,
                                       string description,
                                       RegistryKey key,
                                       string registryValueName )
         : base( name, description, key, registryValueName, eRegistryValueType.String, true )
      {
         // The editor is created, subscribed and then filled from the registry, so it opens
         // showing the stored text, or an empty string when the value is missing; edits reach the
         // registry only through EditorOnSubmitted.
         Editor = new EditableText( this );
         Editor.Submitted += EditorOnSubmitted;
         Editor.Value = TextValue;
      }

      private void EditorOnSubmitted( object sender,
                                      EventArgs args )
      {
         TextValue = Editor.Value;
      }

      /// <summary>
      /// Value of the text that is marshalled to the <see cref="Editor"/> control.
      /// </summary>
      public string TextValue
      {
         get
         {
            return (string)Key.GetValue( RegistryValueName, string.Empty );
         }
         set
         {
            Key.SetValue( RegistryValueName, value, Kind );
         }
      }

      /// <summary>
      /// Editable text control which controls the value of the registry key
      /// specified on the constructor.
      /// </summary>
      public EditableText Editor { get; private set; }
   }
}
