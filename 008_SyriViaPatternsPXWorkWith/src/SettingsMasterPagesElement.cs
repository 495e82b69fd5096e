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
   /// Element of the Workwithfornetsettings configuration -> MasterPagesElement.
   ///
   /// </summary>
   /// <code language="cs">
   ///	<body>
   ///		<![CDATA[SettingsMasterPagesElement element = (SettingsMasterPagesElement)settings.GetElement(...);]]>
   ///	</body>
   /// </code>

   public   partial  class SettingsMasterPagesElement : IPXWorkWithSettingsElement
   {
      /// <summary>
      /// Each master page is held as the resolved object, its reference, its name and a default
      /// flag. Only the reference is loaded and saved; the object and the name are filled from it
      /// on first read.
      /// </summary>
      protected   string m_ElementName ;
      private     Artech.Genexus.Common.Objects.WebPanel m_Prompt ;
      private     Artech.Architecture.Common.Objects.KBObjectReference m_PromptReference ;
      private     string m_PromptName ;
      private     bool m_IsPromptDefault ;
      private     Artech.Genexus.Common.Objects.WebPanel m_Selection ;
      private     Artech.Architecture.Common.Objects.KBObjectReference m_SelectionReference ;
      private     string m_SelectionName ;
      private     bool m_IsSelectionDefault ;
      private     Artech.Genexus.Common.Objects.WebPanel m_Transaction ;
      private     Artech.Architecture.Common.Objects.KBObjectReference m_TransactionReference ;
      private     string m_TransactionName ;
      private     bool m_IsTransactionDefault ;
      private     Artech.Genexus.Common.Objects.WebPanel m_View ;
      private     Artech.Architecture.Common.Objects.KBObjectReference m_ViewReference ;
      private     string m_ViewName ;
      private     bool m_IsViewDefault ;
      private     Artech.Genexus.Common.Objects.WebPanel m_Query ;
      private     Artech.Architecture.Common.Objects.KBObjectReference m_QueryReference ;
      private     string m_QueryName ;
      private     bool m_IsQueryDefault ;
      private     Artech.Genexus.Common.Objects.WebPanel m_Popup ;
      private     Artech.Architecture.Common.Objects.KBObjectReference m_PopupReference ;
      private     string m_PopupName ;
      private     bool m_IsPopupDefault ;
      // PatternInstanceElement related code
      private   PXWorkWithSettings  m_Parent ;
      private   string  m_InternalPath ;

      public    SettingsMasterPagesElement()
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
         m_Prompt = null;
         m_PromptReference = null;
         m_PromptName = null;
         m_IsPromptDefault = true;
         m_Selection = null;
         m_SelectionReference = null;
         m_SelectionName = null;
         m_IsSelectionDefault = true;
         m_Transaction = null;
         m_TransactionReference = null;
         m_TransactionName = null;
         m_IsTransactionDefault = true;
         m_View = null;
         m_ViewReference = null;
         m_ViewName = null;
         m_IsViewDefault = true;
         m_Query = null;
         m_QueryReference = null;
         m_QueryName = null;
         m_IsQueryDefault = true;
         m_Popup = null;
         m_PopupReference = null;
         m_PopupName = null;
         m_IsPopupDefault = true;

      }
      /// <summary>
      /// The parent settings instance.
      /// </summary>
      
      public    PXWorkWithSettings Settings
      {
         get
         {
            // Requires Parent. Every lazy getter and name lookup in this class reaches
            // Settings.Model through here.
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
      /// Gets or sets the Prompt property.
      ///
      /// Workwithfornetsettings -> MasterPages -> Prompt
      /// </summary>
      public    Artech.Genexus.Common.Objects.WebPanel Prompt
      {
         get
            {
            // Resolves the object from its reference on first read and caches it. This needs
            // Parent, since the lookup goes through Settings.Model. While the cached field stays
            // null, every read repeats the lookup.
            if( m_Prompt == null && m_PromptReference != null )
            {
               m_Prompt = (Artech.Genexus.Common.Objects.WebPanel)m_PromptReference.GetKBObject(this.Settings.Model);
            }
            return  m_Prompt ;
               }
         set
            {
            m_Prompt = value;
               // A non-null panel gets a fresh reference and its name is cached at this moment.
               // Null clears both reference and name. Either way the property becomes non-default.
               // After Prompt = null, SaveTo still writes no PromptReference, because the
               // reference is null.
               if( value != null )
               {
                  m_PromptReference = new KBObjectReference(value);
               }
               else
               {
                  m_PromptReference = null;
               }
            m_PromptName = value == null ? null : value.Name;
            m_IsPromptDefault = false;
            }
        }
      /// <summary>
      /// Gets the Name of the Prompt attribute.
      /// This property allows to get the name of the object even if it does not exist in the model.
      /// </summary>
      public    string PromptName
      {
         get
         {
            // Falls back to the reference when no panel was assigned, so the name can be read even
            // when the object is missing from the model. After LoadFrom the name always comes this
            // way, because Initialize left it null.
            if( m_PromptName == null && m_PromptReference != null )
            {
               m_PromptName = m_PromptReference.GetName(this.Settings.Model);
            }
            return  m_PromptName ;
         }
      }
      /// <summary>
      /// Gets or sets the Selection property.
      ///
      /// Workwithfornetsettings -> MasterPages -> Selection
      /// </summary>
      public    Artech.Genexus.Common.Objects.WebPanel Selection
      {
         get
            {
            if( m_Selection == null && m_SelectionReference != null )
            {
               // Same cached, Parent-dependent resolution as Prompt.
               m_Selection = (Artech.Genexus.Common.Objects.WebPanel)m_SelectionReference.GetKBObject(this.Settings.Model);
            }
            return  m_Selection ;
               }
         set
            {
            m_Selection = value;
               if( value != null )
               {
                  m_SelectionReference = new KBObjectReference(value);
               }
               else
               {
                  m_SelectionReference = null;
               }
            m_SelectionName = value == null ? null : value.Name;
            m_IsSelectionDefault = false;
            }
        }
      /// <summary>
      /// Gets the Name of the Selection attribute.
      /// This property allows to get the name of the object even if it does not exist in the model.
      /// </summary>
      public    string SelectionName
      {
         get
         {
            if( m_SelectionName == null && m_SelectionReference != null )
            {
               m_SelectionName = m_SelectionReference.GetName(this.Settings.Model);
            }
            return  m_SelectionName ;
         }
      }
      /// <summary>
      /// Gets or sets the Transaction property.
      ///
      /// Workwithfornetsettings -> MasterPages -> Transaction
      /// </summary>
      public    Artech.Genexus.Common.Objects.WebPanel Transaction
      {
         get
            {
            if( m_Transaction == null && m_TransactionReference != null )
            {
               // Same cached, Parent-dependent resolution as Prompt.
               m_Transaction = (Artech.Genexus.Common.Objects.WebPanel)m_TransactionReference.GetKBObject(this.Settings.Model);
            }
            return  m_Transaction ;
               }
         set
            {
            m_Transaction = value;
               if( value != null )
               {
                  m_TransactionReference = new KBObjectReference(value);
               }
               else
               {
                  m_TransactionReference = null;
               }
            m_TransactionName = value == null ? null : value.Name;
            m_IsTransactionDefault = false;
            }
        }
      /// <summary>
      /// Gets the Name of the Transaction attribute.
      /// This property allows to get the name of the object even if it does not exist in the model.
      /// </summary>
      public    string TransactionName
      {
         get
         {
            if( m_TransactionName == null && m_TransactionReference != null )
            {
               m_TransactionName = m_TransactionReference.GetName(this.Settings.Model);
            }
            return  m_TransactionName ;
         }
      }
      /// <summary>
      /// Gets or sets the View property.
      ///
      /// Workwithfornetsettings -> MasterPages -> View
      /// </summary>
      public    Artech.Genexus.Common.Objects.WebPanel View
      {
         get
            {
            if( m_View == null && m_ViewReference != null )
            {
               // Same cached, Parent-dependent resolution as Prompt.
               m_View = (Artech.Genexus.Common.Objects.WebPanel)m_ViewReference.GetKBObject(this.Settings.Model);
            }
            return  m_View ;
               }
         set
            {
            m_View = value;
               if( value != null )
               {
                  m_ViewReference = new KBObjectReference(value);
               }
               else
               {
                  m_ViewReference = null;
               }
            m_ViewName = value == null ? null : value.Name;
            m_IsViewDefault = false;
            }
        }
      /// <summary>
      /// Gets the Name of the View attribute.
      /// This property allows to get the name of the object even if it does not exist in the model.
      /// </summary>
      public    string ViewName
      {
         get
         {
            if( m_ViewName == null && m_ViewReference != null )
            {
               m_ViewName = m_ViewReference.GetName(this.Settings.Model);
            }
            return  m_ViewName ;
         }
      }
      /// <summary>
      /// Gets or sets the Query property.
      ///
      /// Workwithfornetsettings -> MasterPages -> Query
      /// </summary>
      public    Artech.Genexus.Common.Objects.WebPanel Query
      {
         get
            {
            if( m_Query == null && m_QueryReference != null )
            {
               // Same cached, Parent-dependent resolution as Prompt.
               m_Query = (Artech.Genexus.Common.Objects.WebPanel)m_QueryReference.GetKBObject(this.Settings.Model);
            }
            return  m_Query ;
               }
         set
            {
            m_Query = value;
               if( value != null )
               {
                  m_QueryReference = new KBObjectReference(value);
               }
               else
               {
                  m_QueryReference = null;
               }
            m_QueryName = value == null ? null : value.Name;
            m_IsQueryDefault = false;
            }
        }
      /// <summary>
      /// Gets the Name of the Query attribute.
      /// This property allows to get the name of the object even if it does not exist in the model.
      /// </summary>
      public    string QueryName
      {
         get
         {
            if( m_QueryName == null && m_QueryReference != null )
            {
               m_QueryName = m_QueryReference.GetName(this.Settings.Model);
            }
            return  m_QueryName ;
         }
      }
      /// <summary>
      /// Gets or sets the Popup property.
      ///
      /// Workwithfornetsettings -> MasterPages -> Popup
      /// </summary>
      public    Artech.Genexus.Common.Objects.WebPanel Popup
      {
         get
            {
            if( m_Popup == null && m_PopupReference != null )
            {
               // Same cached, Parent-dependent resolution as Prompt.
               m_Popup = (Artech.Genexus.Common.Objects.WebPanel)m_PopupReference.GetKBObject(this.Settings.Model);
            }
            return  m_Popup ;
               }
         set
            {
            m_Popup = value;
               if( value != null )
               {
                  m_PopupReference = new KBObjectReference(value);
               }
               else
               {
                  m_PopupReference = null;
               }
            m_PopupName = value == null ? null : value.Name;
            m_IsPopupDefault = false;
            }
        }
      /// <summary>
      /// Gets the Name of the Popup attribute.
      /// This property allows to get the name of the object even if it does not exist in the model.
      /// </summary>
      public    string PopupName
      {
         get
         {
            if( m_PopupName == null && m_PopupReference != null )
            {
               m_PopupName = m_PopupReference.GetName(this.Settings.Model);
            }
            return  m_PopupName ;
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
         // The type must be exactly "MasterPages", the name ToString returns. Other types are
         // rejected before any reference is read.
         if( element.Type != "MasterPages" )
         {
            throw new PatternInstanceException(
               string.Format("Objects of class '{0}' can only be loaded from elements of type '{1}'", GetType().FullName, "MasterPages")
            );
         }

         // Clears the cached objects and names as well as the references. Without this, a getter
         // would keep returning an object resolved before the reload, because it only looks up
         // while its cached field is null.
         Initialize();
         m_ElementName = element.Name;

         // Only references are read here; the panel objects and their names stay null until first
         // access.
         m_PromptReference = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>("PromptReference");
         m_IsPromptDefault = element.Attributes.IsPropertyDefault("Prompt");
         m_SelectionReference = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>("SelectionReference");
         m_IsSelectionDefault = element.Attributes.IsPropertyDefault("Selection");
         m_TransactionReference = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>("TransactionReference");
         m_IsTransactionDefault = element.Attributes.IsPropertyDefault("Transaction");
         m_ViewReference = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>("ViewReference");
         m_IsViewDefault = element.Attributes.IsPropertyDefault("View");
         m_QueryReference = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>("QueryReference");
         m_IsQueryDefault = element.Attributes.IsPropertyDefault("Query");
         m_PopupReference = element.Attributes.GetPropertyValue<Artech.Architecture.Common.Objects.KBObjectReference>("PopupReference");
         m_IsPopupDefault = element.Attributes.IsPropertyDefault("Popup");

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
         if( element.Type != "MasterPages" )
         {
            throw new PatternInstanceException(
               string.Format("Objects of class '{0}' can only be saved to elements of type '{1}'", GetType().FullName, "MasterPages")
            );
         }
         element.Initialize();
         // All reference writes sit between setting and silently resetting
         // PatternInstanceElementIsSerializing. New attributes belong inside this span.
         element.Attributes.SilentSetPropertyValue("PatternInstanceElementIsSerializing", true);

         SaveAttribute(element, "PromptReference", m_PromptReference, m_IsPromptDefault);
         SaveAttribute(element, "SelectionReference", m_SelectionReference, m_IsSelectionDefault);
         SaveAttribute(element, "TransactionReference", m_TransactionReference, m_IsTransactionDefault);
         SaveAttribute(element, "ViewReference", m_ViewReference, m_IsViewDefault);
         SaveAttribute(element, "QueryReference", m_QueryReference, m_IsQueryDefault);
         SaveAttribute(element, "PopupReference", m_PopupReference, m_IsPopupDefault);
         // Taken from the target after writing, so this element follows the location it was last
         // saved to.
         InternalPath = element.InternalPath;
         element.Attributes.SilentResetProperty("PatternInstanceElementIsSerializing");
      }

      private void SaveAttribute(PatternInstanceElement element, string attName, object attValue, bool isAttDefault)
      {
         // Only non-default, non-null references are written. A Popup never assigned or loaded as
         // default writes no PopupReference. A Popup set to a panel writes that panel's reference.
         if( (!isAttDefault) && (attValue != null) )
         {
            element.Attributes[attName] = attValue;
         }
      }
      /// <summary>
      /// Creates and initializes a new SettingsMasterPagesElement object of the same type that is a copy of the current instance.
      /// </summary>
      /// <returns>A new SettingsMasterPagesElement that is a copy of this instance.</returns>
      
      public   SettingsMasterPagesElement  Clone()
      {
         // Reading the getters resolves every reference on this instance, so Parent must be set
         // before cloning. The copy is built from the resolved panels, gets new references and has
         // every property flagged non-default. Parent, ElementName and InternalPath are not
         // carried over.
         return new SettingsMasterPagesElement
         {
            Prompt = this.Prompt
            , Selection = this.Selection
            , Transaction = this.Transaction
            , View = this.View
            , Query = this.Query
            , Popup = this.Popup
         };

      }

      /// <summary>
      /// Creates and initializes a new SettingsMasterPagesElement object of the same type that is a copy of the current instance.
      /// </summary>
      /// <returns>A new SettingsMasterPagesElement that is a copy of this instance.</returns>
      IPXWorkWithSettingsElement   IPXWorkWithSettingsElement.Clone()
      {
         return this.Clone();
      }

      /// <summary>
      /// Returns the subelement of a pattern instance according to the path.
      /// </summary>
      internal   object  GetElement( List<string> path )
      {
         // An empty path refers to this element. Any non-empty path fails, since MasterPages has
         // no child elements.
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
         return "MasterPages";
      }

   }

}
