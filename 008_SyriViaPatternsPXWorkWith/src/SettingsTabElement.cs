namespace SyriVia.Patterns.PXWorkWith
{
   using System;
   using System.Collections.Generic;
   using Artech.Udm.Framework;
   using Artech.Udm.Framework.References;
   using Artech.Common.Framework;
   using Artech.Common.Helpers;
   using Artech.Common.Controls;
   using Artech.Common.Properties;
   using Artech.Architecture.Common.Objects;
   using Artech.Architecture.Common.Descriptors;
   using Artech.Patterns.WorkWithDevices;
   using Artech.Architecture.Common.Services;
   using Artech.Architecture.UI.Framework.Services;
   using Artech.Architecture.BL.Framework;
   using Artech.Packages.Patterns;
   using Artech.Packages.Patterns.Objects;
   using Artech.Genexus.Common.Objects;
   using Artech.Genexus.Common.Parts;
   using Artech.Genexus.Common.Parts.SDT;

   /// <summary>
   /// Element of the Workwithfornetsettings configuration -> TabElement.
   ///
   /// </summary>
   /// <code language="cs">
   ///	<body>
   ///		<![CDATA[SettingsTabElement element = (SettingsTabElement)settings.GetElement(...);]]>
   ///	</body>
   /// </code>

   public   partial  class SettingsTabElement : IPXWorkWithSettingsElement
   {
      protected   string m_ElementName ;
      private     string m_FirstNotSelected ;
      private     bool m_IsFirstNotSelectedDefault ;
      private     string m_LastNotSelected ;
      private     bool m_IsLastNotSelectedDefault ;
      private     string m_PreviousTab ;
      private     bool m_IsPreviousTabDefault ;
      private     string m_NextTab ;
      private     bool m_IsNextTabDefault ;
      private     string m_MaxTabs ;
      private     bool m_IsMaxTabsDefault ;
      // PatternInstanceElement related code
      private   PXWorkWithSettings  m_Parent ;
      private   string  m_InternalPath ;

      public    SettingsTabElement()
      {
         Initialize() ;
      }
      /// <summary>
      /// Initializes the values of the element with the default values.
      /// </summary>
      public    void Initialize()
      {
         // Placeholder name, kept until LoadFrom copies the stored element's name.
         m_ElementName = "<Unknown>";
         m_FirstNotSelected = "";
         m_IsFirstNotSelectedDefault = true;
         m_LastNotSelected = "";
         m_IsLastNotSelectedDefault = true;
         m_PreviousTab = "PreviousTab.gif";
         m_IsPreviousTabDefault = true;
         m_NextTab = "NextTab.gif";
         m_IsNextTabDefault = true;
         m_MaxTabs = "7";
         m_IsMaxTabsDefault = true;

      }
      /// <summary>
      /// The parent settings instance.
      /// </summary>
      
      public    PXWorkWithSettings Settings
      {
         get
         {
            // Requires Parent to be set. The settings instance is reached through the parent's own
            // interface implementation.
            return ((IPXWorkWithSettingsElement)Parent).Settings;
         }
      }
      /// <summary>
      /// Gets or sets the PatternInstanceElement parent.
      /// </summary>
      public    PXWorkWithSettings  Parent
      {
         get
         {
            return m_Parent ;
         }
         internal set
         {
            m_Parent = value ;
         }
      }
      
      /// <summary>
      /// Gets the PatternInstanceElement parent.
      /// </summary>
      IPXWorkWithSettingsElement IPXWorkWithSettingsElement.Parent
      {
         get
         {
            return Parent;
         }
      }
      /// <summary>
      /// The name of the element.
      ///
      /// </summary>
      internal   string  ElementName
      {
         get
         {
            return m_ElementName ;
         }
      }


      /// <summary>
      /// Gets or sets the FirstNotSelected property.
      ///
      /// Workwithfornetsettings -> Tab -> FirstNotSelected
      /// </summary>
      public    string FirstNotSelected
      {
         get
            {
               return  m_FirstNotSelected ;
            }
         set
            {
            m_FirstNotSelected = value;
            // Every setter in this class clears its default flag on any assignment, even one equal
            // to the default, so SaveTo writes that value afterwards.
            m_IsFirstNotSelectedDefault = false;
            }
        }
      /// <summary>
      /// Gets or sets the LastNotSelected property.
      ///
      /// Workwithfornetsettings -> Tab -> LastNotSelected
      /// </summary>
      public    string LastNotSelected
      {
         get
            {
               return  m_LastNotSelected ;
            }
         set
            {
            m_LastNotSelected = value;
            m_IsLastNotSelectedDefault = false;
            }
        }
      /// <summary>
      /// Gets or sets the PreviousTab property.
      ///
      /// Workwithfornetsettings -> Tab -> PreviousTab
      /// </summary>
      public    string PreviousTab
      {
         get
            {
               return  m_PreviousTab ;
            }
         set
            {
            m_PreviousTab = value;
            m_IsPreviousTabDefault = false;
            }
        }
      /// <summary>
      /// Gets or sets the NextTab property.
      ///
      /// Workwithfornetsettings -> Tab -> NextTab
      /// </summary>
      public    string NextTab
      {
         get
            {
               return  m_NextTab ;
            }
         set
            {
            m_NextTab = value;
            m_IsNextTabDefault = false;
            }
        }
      /// <summary>
      /// Gets or sets the MaxTabs property.
      ///
      /// Workwithfornetsettings -> Tab -> MaxTabs
      /// </summary>
      public    string MaxTabs
      {
         get
            {
               return  m_MaxTabs ;
            }
         set
            {
            m_MaxTabs = value;
            m_IsMaxTabsDefault = false;
            }
        }
            /// <summary>
      /// Gets the internal path of the object in the pattern instance part.
      /// </summary>
      public    string  InternalPath
      {
         get
         {
            return m_InternalPath ;
         }
         internal set
         {
            m_InternalPath = value ;
         }
      }

      /// <summary>
      /// Initializes the element with the values in the element.
      /// </summary>
      /// <param name="element">PatternInstanceElement to load from.</param>
      internal   void  LoadFrom( PatternInstanceElement element )
      {
         InternalPath = element.InternalPath;
         if( element == null )
         {
            throw new ArgumentNullException("element");
         }
         // The type must be exactly "Tab", the same name ToString returns. Other element types are
         // rejected before any setting value is read.
         if( element.Type != "Tab" )
         {
            throw new PatternInstanceException(
               string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "Tab")
            );
         }

         // Resets every field first. The reads below then replace each value and its default flag
         // with what the stored element holds.
         Initialize();
         m_ElementName = element.Name;

         m_FirstNotSelected = element.Attributes.GetPropertyValue<string>("FirstNotSelected");
         m_IsFirstNotSelectedDefault = element.Attributes.IsPropertyDefault("FirstNotSelected");
         m_LastNotSelected = element.Attributes.GetPropertyValue<string>("LastNotSelected");
         m_IsLastNotSelectedDefault = element.Attributes.IsPropertyDefault("LastNotSelected");
         m_PreviousTab = element.Attributes.GetPropertyValue<string>("PreviousTab");
         m_IsPreviousTabDefault = element.Attributes.IsPropertyDefault("PreviousTab");
         m_NextTab = element.Attributes.GetPropertyValue<string>("NextTab");
         m_IsNextTabDefault = element.Attributes.IsPropertyDefault("NextTab");
         m_MaxTabs = element.Attributes.GetPropertyValue<string>("MaxTabs");
         m_IsMaxTabsDefault = element.Attributes.IsPropertyDefault("MaxTabs");

      }

      /// <summary>
      /// Saves the values of the element to an element.
      /// </summary>
      /// <param name="element">PatternInstanceElement to save to.</param>
      internal   void  SaveTo( PatternInstanceElement element )
      {
         if( element == null )
         {
            throw new ArgumentNullException("element");
         }
         if( element.Type != "Tab" )
         {
            throw new PatternInstanceException(
               string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "Tab")
            );
         }
         element.Initialize();
         // All attribute writes sit between setting and silently resetting
         // PatternInstanceElementIsSerializing. Any new attribute belongs inside this span.
         element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

         SaveAttribute(element, "FirstNotSelected", m_FirstNotSelected, m_IsFirstNotSelectedDefault);
         SaveAttribute(element, "LastNotSelected", m_LastNotSelected, m_IsLastNotSelectedDefault);
         SaveAttribute(element, "PreviousTab", m_PreviousTab, m_IsPreviousTabDefault);
         SaveAttribute(element, "NextTab", m_NextTab, m_IsNextTabDefault);
         SaveAttribute(element, "MaxTabs", m_MaxTabs, m_IsMaxTabsDefault);
         // Taken from the target after writing, so this element follows the location it was last
         // saved to.
         InternalPath = element.InternalPath;
         element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
      }

      private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
      {
         // Only values that are flagged non-default and are not null get written. A fresh element
         // has MaxTabs "7" flagged as default, so no MaxTabs attribute is written. Assigning
         // MaxTabs = "7" clears the flag, so "7" is then written.
         if( (!isAttDefault) && (attValue != null) )
         {
            element.Attributes[attName] = attValue;
         }
      }
      /// <summary>
      /// Creates and initializes a new SettingsTabElement object of the same type that is a copy of the current instance.
      /// </summary>
      /// <returns>A new SettingsTabElement that is a copy of this instance.</returns>
      
      public   SettingsTabElement  Clone()
      {
         // The copy is filled through the setters, so all of its properties are flagged
         // non-default and SaveTo writes each non-null one. Parent, ElementName and InternalPath
         // are not carried over, so the copy reports "<Unknown>" and has no parent.
         return new SettingsTabElement
         {
            FirstNotSelected = this.FirstNotSelected
            , LastNotSelected = this.LastNotSelected
            , PreviousTab = this.PreviousTab
            , NextTab = this.NextTab
            , MaxTabs = this.MaxTabs
         };

      }

      /// <summary>
      /// Creates and initializes a new SettingsTabElement object of the same type that is a copy of the current instance.
      /// </summary>
      /// <returns>A new SettingsTabElement that is a copy of this instance.</returns>
      IPXWorkWithSettingsElement   IPXWorkWithSettingsElement.Clone()
      {
         return this.Clone();
      }

      /// <summary>
      /// Returns the subelement of a pattern instance according to the path.
      /// </summary>
      internal   object  GetElement( List<string> path )
      {
         // An empty path refers to this element itself. Any non-empty path fails, naming its first
         // segment, because a Tab has no child elements.
         if( path.Count == 0 )
         {
            return this;
         }
         string childName = path[0];

         // The object doesn't have childs elements.
         throw new PatternInstanceException(string.Format("Child '{0}' not found in '{1}'.", childName, this.GetType()));
      }

      /// <summary>
      /// Returns a String that represents the current object.
      /// </summary>
      /// <returns>A String that represents the current object.</returns>
      public    override    string    ToString()
      {
         return "Tab";
      }

   }

}
