using System;
using System.Windows.Forms;
using Belnotro.Domain.Generic;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.UndoRedo;

namespace Belnotro.ModelComponentDB.Tests
{
    /// <summary>
    /// The application manager the Database Utility (020) sets up for its Load: only the component
    /// and model managers of 018, each created once and kept in the context.
    /// </summary>
    internal sealed class TestApplicationManager : ApplicationManagerBase
    {
        public TestApplicationManager()
            : base(ApplicationContext.Current)
        {
        }

        /// <summary>
        /// Handlers added here are dropped, so this event never reaches a subscriber.
        /// </summary>
        public override event EventHandler StoryContentChanged { add { } remove { } }

        protected override void Initialize()
        {
        }

        protected override ApplicationManagerBase GetCurrent()
        {
            return ApplicationManagerBase.Current;
        }

        public override IComponentManager ComponentManager
        {
            get
            {
                // Keyed by type name: the first call creates the manager and every later call
                // returns that same instance from the context.
                string name = typeof(ComponentManager).Name;
                if (GetContextData<IComponentManager>(name) == null)
                    AddContextData(name, new ComponentManager());
                return GetContextData<IComponentManager>(name);
            }
        }

        public override IModelManager ModelManager
        {
            get
            {
                string name = typeof(ModelManager).Name;
                if (GetContextData<IModelManager>(name) == null)
                    AddContextData(name, new ModelManager());
                return GetContextData<IModelManager>(name);
            }
        }

        /// <summary>
        /// The tests need only the component and model managers; any other member throws, so an
        /// unexpected use fails at once instead of returning a default.
        /// </summary>
        public override IResourceManager ResourceManager { get { throw new NotSupportedException(); } }
        public override UndoController UndoController { get { throw new NotSupportedException(); } }
        public override ApplicationStatus Status { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override bool DebugMode { get { return false; } }
        public override GenericItem<string, string>[] GetPagesFromCurrent() { throw new NotSupportedException(); }
        public override GenericItem<string, string>[] GetConnectionsFromCurrent() { throw new NotSupportedException(); }
        public override object SendCommand(SendCommand command, params object[] args) { throw new NotSupportedException(); }
        public override object GetValue(string property) { throw new NotSupportedException(); }
        public override void SetValue(string property, object value) { throw new NotSupportedException(); }
        public override void SaveEditingModelAs() { throw new NotSupportedException(); }
        public override bool IsPasteAllowed(IDataObject dataObject) { throw new NotSupportedException(); }
    }
}
