/*
 * Stands in for the main application when design-center tests open the page editor. The base class
 * is built on ApplicationContext.Current. Three private fakes back the managers the editor uses: a
 * component list seeded with one text component, a resource store held in a dictionary, and a real
 * UndoController. Every other member either returns a fixed empty, false or null answer or throws
 * NotSupportedException, so a test that reaches ModelManager, Status or the story and page
 * resource overloads fails instead of going on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Belnotro.Domain.Generic;
using Belnotro.Domain.Interfaces;
using Belnotro.Domain.Management;
using Belnotro.UndoRedo;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.DesignCenter.Tests
{
    /// <summary>
    /// What the main program gives the page editor: a component manager holding the default text
    /// component, a resource list, an undo controller and the user preferences it reads.
    /// </summary>
    internal sealed class TestApplicationManager : ApplicationManagerBase
    {
        private readonly TestComponentManager _components = new TestComponentManager();
        private readonly TestResourceManager _resources = new TestResourceManager();
        private readonly UndoController _undo = new UndoController();

        public TestApplicationManager()
            : base(ApplicationContext.Current)
        {
        }

        /// <summary>
        /// The accessors drop every handler and nothing here raises the event, so handlers the
        /// editor attaches never run.
        /// </summary>
        public override event EventHandler StoryContentChanged { add { } remove { } }

        protected override void Initialize()
        {
        }

        protected override ApplicationManagerBase GetCurrent()
        {
            // Returns whatever the base class holds as current, which need not be this instance.
            return ApplicationManagerBase.Current;
        }

        public override IComponentManager ComponentManager { get { return _components; } }
        public override IResourceManager ResourceManager { get { return _resources; } }
        public override IModelManager ModelManager { get { throw new NotSupportedException(); } }
        public override UndoController UndoController { get { return _undo; } }
        public override ApplicationStatus Status { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override bool DebugMode { get { return false; } }
        /// <summary>
        /// Each call allocates a new empty array, so callers see no pages and no connections.
        /// </summary>
        public override GenericItem<string, string>[] GetPagesFromCurrent() { return new GenericItem<string, string>[0]; }
        public override GenericItem<string, string>[] GetConnectionsFromCurrent() { return new GenericItem<string, string>[0]; }
        // The chart editor asks for a new data table with an empty id.
        public override object SendCommand(SendCommand command, params object[] args) { return command == Belnotro.SendCommand.GetData && args != null ? new TestGridData() : null; }

        /// <summary>
        /// The name test is ordinal and case-sensitive: "ImageLocation" gives "", while
        /// "imagelocation" or any other name gives a boxed false. A null name throws from EndsWith.
        /// </summary>
        public override object GetValue(string property)
        {
            // The editor reads its folder preferences and the Flash warning switch.
            if (property.EndsWith("Location", StringComparison.Ordinal))
                return string.Empty;
            return false;
        }

        /// <summary>
        /// Writes are discarded, so a later GetValue for the same name still returns the fixed
        /// answer.
        /// </summary>
        public override void SetValue(string property, object value) { }
        public override void SaveEditingModelAs() { }
        public override bool IsPasteAllowed(IDataObject dataObject) { return false; }

        private sealed class TestComponentManager : IComponentManager
        {
            /// <summary>
            /// Each manager starts with exactly one component from TextComponent.Create().
            /// GetComponent returns null when no ID matches.
            /// </summary>
            private readonly List<Component> _list = new List<Component> { TextComponent.Create() };

            public Component GetComponent(Guid id) { return _list.Find(c => c.ID == id); }
            public ReadOnlyCollection<Component> Components { get { return _list.AsReadOnly(); } }
            public void DefaultComponentsCheck() { }
            /// <summary>
            /// Reports true for any id, including ids that match no component.
            /// </summary>
            public bool IsDefaultComponent(Guid id) { return true; }
            public Effect GetEffect(Guid id) { return null; }
            /// <summary>
            /// Each read builds a new empty list. GetEffect likewise finds nothing.
            /// </summary>
            public ReadOnlyCollection<Effect> Effects { get { return new List<Effect>().AsReadOnly(); } }
        }

        private sealed class TestGridData : IGridData
        {
            /// <summary>
            /// The id is fixed when the object is built, so it stays stable for this object while
            /// each GetData command yields a different id.
            /// </summary>
            private readonly Guid _id = Guid.NewGuid();

            public Guid GridDataId { get { return _id; } }
            public string Name { get { return string.Empty; } }
            public string Data { get; set; }
            /// <summary>
            /// Both dates read the clock on every access, so two reads can differ.
            /// </summary>
            public DateTime CreateDate { get { return DateTime.Now; } }
            public DateTime ModifyDate { get { return DateTime.Now; } }
            public bool Delete() { return true; }
            /// <summary>
            /// Every pair compares equal, so sorting these objects gives no defined order.
            /// </summary>
            public int CompareTo(IGridData other) { return 0; }
            public void Dispose() { }
        }

        private sealed class TestResourceManager : IResourceManager
        {
            /// <summary>
            /// Keys use the default string comparer, so "Logo.png" and "logo.png" are separate
            /// entries.
            /// </summary>
            private readonly Dictionary<string, BinaryReference> _resources = new Dictionary<string, BinaryReference>();

            public event EventHandler<ResourceChangedEventArgs> ResourceChanged;
            /// <summary>
            /// Nothing in this class calls this method, so adding or deleting resources raises no
            /// event.
            /// </summary>
            public void OnResourceChanged(ResourceChangedEventArgs e) { if (ResourceChanged != null) ResourceChanged(this, e); }
            public string AddResource(string file) { return AddResource(file, true); }
            /// <summary>
            /// Only the file-name part of the path becomes the key, so "C:\art\logo.png" is stored
            /// as "logo.png". The BinaryReference is built from the full path.
            /// </summary>
            public string AddResource(string file, bool autoRename) { return AddResource(System.IO.Path.GetFileName(file), new BinaryReference(file), autoRename); }
            public string AddResource(string resourceName, BinaryReference binaryData) { return AddResource(resourceName, binaryData, true); }
            /// <summary>
            /// autoRename is not consulted: adding a name already present replaces its entry, and
            /// the given name comes back unchanged.
            /// </summary>
            public string AddResource(string resourceName, BinaryReference binaryData, bool autoRename) { _resources[resourceName] = binaryData; return resourceName; }
            public IBinary AddResource(IStory story, string resourceName, BinaryReference binaryData, bool autoRename) { throw new NotSupportedException(); }
            public IBinary AddResource(IMeasure page, string resourceName, BinaryReference binaryData, bool autoRename) { throw new NotSupportedException(); }
            /// <summary>
            /// Returns false when the name is absent. Nothing is thrown.
            /// </summary>
            public bool DeleteResource(string resourceName) { return _resources.Remove(resourceName); }
            public bool HasResource(string resourceName) { return _resources.ContainsKey(resourceName); }
        }
    }
}
