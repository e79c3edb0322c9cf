/*
 * Supplies the application manager this utility runs under, built on ApplicationManagerBase and
 * the current ApplicationContext. It hands out the component and model managers that Program uses
 * to load default content. Each of those two properties caches its manager in the base context
 * data, keyed by the manager type's simple name, so repeated reads return the stored instance
 * instead of building a new one. Program assigns a new instance to ApplicationManagerBase.Current
 * before reading either manager, and GetCurrent reads that same static slot back.
 */
using System;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.Domain.Generic;
using Belnotro.UndoRedo;
using Belnotro.ModelComponentDB;
using System.Windows.Forms;

namespace Belnotro.Database.Utility
{
    public sealed class ApplicationManager : ApplicationManagerBase
    {
        /// <summary>
        /// The base constructor runs first with the current context. Initialize then creates the
        /// file manager before any manager property can be read.
        /// </summary>
        public ApplicationManager()
            : base(ApplicationContext.Current)
        {
            Initialize();            
        }

        protected override void Initialize()
        {
            // The 018 managers find the database and the default content through the FileManager
            // of this context; it is made here, which also creates the user data folder.
            this.GetFileManager();
        }

        /// <summary>
        /// Returns the shared static instance rather than this object; the two match once Program
        /// has stored this object in Current.
        /// </summary>
        protected override ApplicationManagerBase GetCurrent()
        {
            return ApplicationManagerBase.Current;
        }

        /// <summary>
        /// Lazily creates the component manager. The lookup under the key "ComponentManager" is
        /// checked for null, and a new instance is added only then. The value is then read again,
        /// so the caller gets whatever the context holds under that key.
        /// </summary>
        public override IComponentManager ComponentManager
        {
            get 
            {
                string managerTypeName = typeof(ComponentManager).Name;

                if (base.GetContextData<IComponentManager>(managerTypeName) == null)
                    base.AddContextData(managerTypeName, new ComponentManager());

                return base.GetContextData<IComponentManager>(managerTypeName);
            }
        }

        /// <summary>
        /// Follows the same lazy pattern as ComponentManager, keyed by "ModelManager": the first
        /// read constructs the manager, and later reads return the stored one.
        /// </summary>
        public override IModelManager ModelManager
        {
            get 
            {

                string managerTypeName = typeof(ModelManager).Name;

                if (base.GetContextData<IModelManager>(managerTypeName) == null)
                    base.AddContextData(managerTypeName, new ModelManager());

                return base.GetContextData<IModelManager>(managerTypeName);

            }
        }

        public override IResourceManager ResourceManager
        {
            get { throw new NotImplementedException(); }
        }

        public override UndoController UndoController
        {
            get { throw new NotImplementedException(); }
        }

        public override ApplicationStatus Status
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override void SaveEditingModelAs()
        {
            throw new NotImplementedException();
        }

        public override bool DebugMode
        {
            get { throw new NotImplementedException(); }
        }
        //=============================================================
        // Events
        //=============================================================
        public override event EventHandler StoryContentChanged;

        //=============================================================
        // Story Methods
        //=============================================================
        public override GenericItem<string, string>[] GetPagesFromCurrent()
        {
            throw new NotImplementedException();
        }

        public override GenericItem<string, string>[] GetConnectionsFromCurrent()
        {
            throw new NotImplementedException();
        }

        //=============================================================
        // Generic Methods
        //=============================================================
        public override object SendCommand(SendCommand command, object[] args)
        {
            throw new NotImplementedException();
        }

        public override object GetValue(string property)
        {
            throw new NotImplementedException();
        }

        public override void SetValue(string property, object value)
        {
            throw new NotImplementedException();
        }

        //=============================================================
        // Paste Data Methods
        //=============================================================
        public override bool IsPasteAllowed(IDataObject dataObject)
        {
            throw new NotImplementedException();
        }
    }
}
