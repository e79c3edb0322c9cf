namespace Belnotro.Domain.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class ResourceFilter : global::System.Configuration.ApplicationSettingsBase {
        
        private static ResourceFilter defaultInstance = ((ResourceFilter)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ResourceFilter())));
        
        public static ResourceFilter Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("All Files (*.*)|*.*")]
        public string AllFiles {
            get {
                return ((string)(this["AllFiles"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Audio Files (*.mp3;*.wav)|*.mp3;*.wav")]
        public string Audio {
            get {
                return ((string)(this["Audio"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Components (*.fpc;*.fbc)|*.fpc;*.fbc")]
        public string Component {
            get {
                return ((string)(this["Component"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Flash Files (*.swf)|*.swf")]
        public string Flash {
            get {
                return ((string)(this["Flash"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Graphic Files (*.jpg;*.jpeg;*.gif;*.png;*.bmp)|*.jpg;*.jpeg;*.gif;*.png;*.bmp")]
        public string Graphic {
            get {
                return ((string)(this["Graphic"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Media Files (*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.mp3;*.wav;*.flv;*.avi;*.mpg;*.mpeg;*.wmv;*.mov;*.mp4;*.swf)|*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.mp3;*.wav;*.flv;*.avi;*.mpg;*.mpeg;*.wmv;*.mov;*.mp4;*.swf")]
        public string Media {
            get {
                return ((string)(this["Media"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Templates (*.fpt;*.fpm;*.fbm)|*.fpt;*.fpm;*.fbm")]
        public string Template {
            get {
                return ((string)(this["Template"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Video Files (*.flv;*.avi;*.mpg;*.mpeg;*.wmv;*.mov;*.mp4)|*.flv;*.avi;*.mpg;*.mpeg;*.wmv;*.mov;*.mp4")]
        public string Video {
            get {
                return ((string)(this["Video"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("XML Files (*.xml)|*.xml")]
        public string XML {
            get {
                return ((string)(this["XML"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Stories (*.fly;*.fbs)|*.fly;*.fbs")]
        public string Story {
            get {
                return ((string)(this["Story"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Effects (*.fpe;*.fbe)|*.fpe;*.fbe")]
        public string Effect {
            get {
                return ((string)(this["Effect"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PowerPoint Presentations (*.ppt;*.pptx)|*.ppt;*.pptx")]
        public string PowerPoint {
            get {
                return ((string)(this["PowerPoint"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Themes (*.fth)|*.fth")]
        public string Theme {
            get {
                return ((string)(this["Theme"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Page Transitions (*.fpr)|*.fpr")]
        public string PageTransition {
            get {
                return ((string)(this["PageTransition"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Widgets (*.fpc;*.fbc)|*.fpc;*.fbc")]
        public string Widget {
            get {
                return ((string)(this["Widget"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Image Files (*.jpg;*.jpeg;*.gif;*.png;*.bmp)|*.jpg;*.jpeg;*.gif;*.png;*.bmp")]
        public string Image {
            get {
                return ((string)(this["Image"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Picture Files (*.jpg;*.jpeg;*.gif;*.png;*.bmp)|*.jpg;*.jpeg;*.gif;*.png;*.bmp")]
        public string Picture {
            get {
                return ((string)(this["Picture"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Graphic Files (*.jpg;*.jpeg;*.gif;*.png;*.bmp)|*.jpg;*.jpeg;*.gif;*.png;*.bmp")]
        public string GraphicFiles {
            get {
                return ((string)(this["GraphicFiles"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Audio Files (*.mp3;*.wav)|*.mp3;*.wav")]
        public string AudioFiles {
            get {
                return ((string)(this["AudioFiles"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Video Files (*.flv;*.avi;*.mpg;*.mpeg;*.wmv;*.mov;*.mp4)|*.flv;*.avi;*.mpg;*.mpeg;*.wmv;*.mov;*.mp4")]
        public string VideoFiles {
            get {
                return ((string)(this["VideoFiles"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Flash Files (*.swf)|*.swf")]
        public string FlashFiles {
            get {
                return ((string)(this["FlashFiles"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sound Effects (*.mp3;*.wav)|*.mp3;*.wav")]
        public string SoundEffect {
            get {
                return ((string)(this["SoundEffect"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sound Tracks (*.mp3)|*.mp3")]
        public string SoundTrackMedia {
            get {
                return ((string)(this["SoundTrackMedia"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Templates (*.fpt;*.fpm;*.fbm)|*.fpt;*.fpm;*.fbm")]
        public string Model {
            get {
                return ((string)(this["Model"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Gallery Files (*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.pdf)|*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.pdf")]
        public string Galleries {
            get {
                return ((string)(this["Galleries"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Supported Files (*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.mp3;*.wav;*.flv;*.avi;*.mpg;*.mpeg;*.wmv;*.mov;*.mp4;*.swf)|*.jpg;*.jpeg;*.gif;*.png;*.bmp;*.mp3;*.wav;*.flv;*.avi;*.mpg;*.mpeg;*.wmv;*.mov;*.mp4;*.swf")]
        public string SupportedInsertTypes {
            get {
                return ((string)(this["SupportedInsertTypes"]));
            }
        }
    }
}
