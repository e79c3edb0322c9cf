/*
 * Loads default components, effects and page transitions from serialized files in configured
 * folders, keeps them in memory for lookup by ID, and writes each item's embedded SWF into an
 * extraction folder tree built from its class path. The constructor stores the folders and calls
 * Refresh, so the lists are filled before any lookup. Each Refresh method empties its own list and
 * reloads it from disk. Custom components and effects come from callers and are kept apart from
 * the defaults, so a refresh leaves them in place. Lookups search the defaults first and the
 * custom lists second.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.ObjectModel;
using FenriVel.Domain.Framework.Model.Domain.Model;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Domain.Management
{
    public class ListComponentManager : IComponentManager 
    {
        #region Constructors        

        public ListComponentManager(string defaultComponentsDir,
                                    string extractComponentsPath,
                                    string defaultEffectsDir,
                                    string extractEffectsPath,
                                    string defaultTransitionsDir,
                                    string extractTransitionsDir,
                                    bool clearResources)
        {
            _defaultComponentsDir = defaultComponentsDir;
            _extractComponentsDir = extractComponentsPath;
            _defaultTransitionsDir = defaultTransitionsDir;
            _extractTransitionsDir = extractTransitionsDir;
            _defaultEffectsDir = defaultEffectsDir;
            _extractEffectsDir = extractEffectsPath;
            _clearResources = clearResources;
            // Loading happens here, so a missing or empty source folder just leaves that list
            // empty, while an unreadable or corrupt file throws out of the constructor.
            Refresh();
        }
       
        #endregion 

        #region IComponentManager Members
        public void Refresh()
        {
            RefreshComponents();
            RefreshEffects();
            RefreshTransitions();
        }

        /// <summary>
        /// The list is cleared before the folder check, so a folder that has been deleted leaves no
        /// stale components behind.
        /// </summary>
        public void RefreshComponents()
        {
            //Clear the existing list
            _defaultComponents.Clear();

            if (!String.IsNullOrEmpty(_defaultComponentsDir) && Directory.Exists(_defaultComponentsDir))
            {
                Component component;
                // The extraction folder is only wrapped here; CreateSubdirectory below makes it
                // and any missing parents.
                DirectoryInfo dirInfo = new DirectoryInfo(_extractComponentsDir);

                //Search for all .fpc files
                string[] files = Directory.GetFiles(_defaultComponentsDir, "*.fpc");
                foreach (string path in files)
                {
                    //Read the file in
                    byte[] bits = File.ReadAllBytes(path);
                    //Deserialize
                    component = ComponentSerialization.Deserialize(bits);

                    // With _clearResources set, DefaultResources is dropped from each item before
                    // it is stored, so items kept in memory do not hold those resources.
                    if (_clearResources)
                        component.DefaultResources = null;

                    //Add to our component list
                    _defaultComponents.Add(component);

                    // A class path such as "a.b.Widget" becomes the subfolder "a\b\Widget", and
                    // the SWF is written there under its own name.
                    string cp = component.ClassPath.Replace(".", "\\");
                    // This runs outside the try block, so a failure to create the folder stops the
                    // refresh and leaves only the items already added.
                    dirInfo.CreateSubdirectory(cp);
                    cp = Path.Combine(_extractComponentsDir, cp);
                    try
                    {
                        string target = Path.Combine(cp, component.ComponentSWF.Name);
                        // A SWF name such as "..\..\x.swf" can resolve outside the extraction
                        // root; such a file is skipped rather than written.
                        if (IsInsideFolder(_extractComponentsDir, target))
                        {
                            // Each refresh writes the file again over any existing copy, which
                            // restores extracted files that were deleted from disk.
                            File.WriteAllBytes(target, component.ComponentSWF.Resource);
                        }
                    }
                    catch (Exception)
                    {
                        //File might be write locked so ignore
                    }
                }
            }
        }

        /// <summary>
        /// The caller's list is stored directly and replaces the previous custom set; null gives an
        /// empty list. Refresh never touches it.
        /// </summary>
        public void AddCustomComponents(List<Component> components)
        {
            _customComponents = (components == null) ? new List<Component>() : components;
        }

        public void RefreshEffects()
        {
            //Clear the existing list
            _defaultEffects.Clear();

            // Mirrors RefreshComponents, but uses the effects folders and the SWF held in
            // EffectSWF.
            if (!String.IsNullOrEmpty(_defaultEffectsDir) && Directory.Exists(_defaultEffectsDir))
            {
                Effect effect;
                DirectoryInfo dirInfo = new DirectoryInfo(_extractEffectsDir);

                //Search for all .f?e files
                string[] files = Directory.GetFiles(_defaultEffectsDir, "*.f?e");
                foreach (string path in files)
                {
                    //Read the file in
                    byte[] bits = File.ReadAllBytes(path);

                    //Deserialize
                    effect = EffectSerialization.Deserialize(bits);

                    if (_clearResources)
                        effect.DefaultResources = null;

                    //Add to our effect list
                    _defaultEffects.Add(effect);

                    string cp = effect.ClassPath.Replace(".", "\\");
                    dirInfo.CreateSubdirectory(cp);
                    cp = Path.Combine(_extractEffectsDir, cp);
                    try
                    {
                        string target = Path.Combine(cp, effect.EffectSWF.Name);
                        if (IsInsideFolder(_extractEffectsDir, target))
                        {
                            File.WriteAllBytes(target, effect.EffectSWF.Resource);
                        }
                    }
                    catch (Exception)
                    {
                        //File might be write locked so ignore
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors RefreshComponents for page transitions, which are loaded from .fpr files and
        /// whose SWF is held in PageTransitionSWF.
        /// </summary>
        public void RefreshTransitions()
        {
            //Clear the existing list
            _defaultTransitions.Clear();

            if (!String.IsNullOrEmpty(_defaultTransitionsDir) && Directory.Exists(_defaultTransitionsDir))
            {
                PageTransition tr;
                DirectoryInfo dirInfo = new DirectoryInfo(_extractTransitionsDir);

                //Search for all .fpr files
                string[] files = Directory.GetFiles(_defaultTransitionsDir, "*.fpr");
                foreach (string path in files)
                {
                    //Read the file in
                    byte[] bits = File.ReadAllBytes(path);

                    //Deserialize
                    tr = PageTransitionSerialization.Deserialize(bits);

                    if (_clearResources)
                        tr.DefaultResources = null;

                    //Add to our transition list
                    _defaultTransitions.Add(tr);

                    string cp = tr.ClassPath.Replace(".", "\\");
                    dirInfo.CreateSubdirectory(cp);
                    cp = Path.Combine(_extractTransitionsDir, cp);
                    try
                    {
                        string target = Path.Combine(cp, tr.PageTransitionSWF.Name);
                        if (IsInsideFolder(_extractTransitionsDir, target))
                        {
                            File.WriteAllBytes(target, tr.PageTransitionSWF.Resource);
                        }
                    }
                    catch (Exception)
                    {
                        //File might be write locked so ignore
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when path resolves to a location under baseDir, after relative
        /// segments such as ".." are resolved.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            // The trailing separator is trimmed and then added back once, so a base of "C:\ext" or
            // "C:\ext\" both give "C:\ext\". A sibling folder such as "C:\ext2\f.swf" therefore
            // does not match.
            string root = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The comparison ignores case.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Like AddCustomComponents: the list reference replaces the custom effects, and null
        /// becomes an empty list.
        /// </summary>
        public void AddCustomEffects(List<Effect> effects)
        {
            _customEffects = (effects == null) ? new List<Effect>() : effects;
        }

        /// <summary>
        /// Returns null when neither list holds the ID. A default entry wins over a custom entry
        /// with the same ID.
        /// </summary>
        public Component GetComponent(Guid id)
        {
            //Special Case of SoundEffects being converted into Audio
            if (id.Equals(DomainConstants.DefaultSoundEffectComponentId))
            {
                // A request for the sound-effect component ID is answered with the audio
                // component, so callers that ask for the old ID get that entry instead.
                id = DomainConstants.DefaultAudioComponentId;
            }

            foreach (Component component in _defaultComponents)
            {
                if (component.ID.Equals(id))
                {
                    return component;
                }
            }

            foreach (Component component in _customComponents)
            {
                if (component.ID.Equals(id))
                {
                    return component;
                }
            }

            return null;
        }

        public ReadOnlyCollection<Component> Components
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Checks that any Belnotro Default components are still on disk and if not, refreshes the cache
        /// </summary>
        public void DefaultComponentsCheck()
        {
            // Refresh reloads effects and transitions as well and rewrites every extracted SWF,
            // not only the components.
            Refresh(); //In case the user manually deleted something out of our cache 
        }

        /// <summary>
        /// Searches only the default list and skips the sound-effect mapping, so the sound-effect
        /// ID returns false unless a loaded default has that exact ID.
        /// </summary>
        public bool IsDefaultComponent(Guid id)
        {
            foreach (Component component in _defaultComponents)
            {
                if (component.ID.Equals(id))
                {
                    return true;
                }
            }
            return false;
        }

        public Effect GetEffect(Guid id)
        {
            // Same search order as GetComponent, defaults before custom, but with no ID remapping.
            foreach (Effect effect in _defaultEffects)
            {
                if (effect.ID.Equals(id))
                {
                    return effect;
                }
            }

            foreach (Effect effect in _customEffects)
            {
                if (effect.ID.Equals(id))
                {
                    return effect;
                }
            }

            return null;
        }

        public ReadOnlyCollection<Effect> Effects
        {
            get 
            {
                // The wrapper reads the live list, so a later RefreshEffects changes what holders
                // of this collection see, and it never includes custom effects.
                return _defaultEffects.AsReadOnly();
            }
        }

        #endregion

        #region Lifet-time Data

        private string _defaultComponentsDir;
        private string _defaultEffectsDir;
        private string _defaultTransitionsDir;
        private string _extractComponentsDir;
        private string _extractEffectsDir;
        private string _extractTransitionsDir;
        /// <summary>
        /// Chosen at construction and used on every later refresh.
        /// </summary>
        private bool _clearResources;
        private List<Component> _defaultComponents = new List<Component>();
        private List<Component> _customComponents = new List<Component>();
        private List<Effect> _defaultEffects = new List<Effect>();
        private List<Effect> _customEffects = new List<Effect>();
        /// <summary>
        /// Filled by RefreshTransitions.
        /// </summary>
        private List<PageTransition> _defaultTransitions = new List<PageTransition>();
        #endregion
    }
}
