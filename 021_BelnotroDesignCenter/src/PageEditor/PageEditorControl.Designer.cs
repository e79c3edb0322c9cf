using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Xml;
using System.IO;
using Belnotro.DesignCenter.View;
using System.Drawing.Imaging;
using Belnotro.DesignCenter.Properties;
using System.Net.Sockets;
using System.Net;
using f_in_box__lib;
using System.Linq;
using Belnotro.Utils;
using Belnotro.Domain.Generic;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Domain.Management;

namespace Belnotro.DesignCenter.PageEditor
{
	public class PageEditorControl : UserControl {
		private IContainer components = null;
		private f_in_box__control _flashControl;
		private Size _defaultSize;
		private DesignControl _desigenControl;
		private SWFControl _timeLine;
		private AspectRatio _aspectRatio = new AspectRatio(4, 3);
		private Guid _id = Guid.NewGuid();
		private bool _editMode;
		public const string ERROR = "ERROR";
		private delegate void CreateComponentCompleteDelegate(object args);
		private CreateComponentCompleteDelegate _createComponentCompleteDelegate;
		private string flvbase = "http://flv";
		private string currentBase = string.Empty;
		private bool _showGrid;
		private bool _stopped;
		private bool _initialized;
		private bool _showTheme = true;
		private Color _gridColor = Settings.Default.ApplicationBackground;
		private int _gridSpacing = 100;		
		string rv;
		private Bitmap _clonedImage;
		private Rectangle _imageArea = new Rectangle();		
		private bool _firstStop = true;
		public Object InitializingLock = new Object(); 
		private Object _callFlashLock = new object();

		private int port = 7896;
		private string flashStringOfDoom = "<policy-file-request/>\0";

		private int _functionIndex = 1;
		private Socket current;
		private Socket flashConnection;
		private bool policyRequested;
		
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && (components != null))
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}
			catch (AccessViolationException) { }
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			this._flashControl = new f_in_box__lib.f_in_box__control();
			this.SuspendLayout();
			initFlash();
			// 
			// PageEditorControl
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this._flashControl);
			this.Name = "PageEditorControl";
			this.Size = new Size(810, 610);
			this.ResumeLayout(false);
		}

		private void initFlash() {
			this._flashControl.Context = "EFC802F3-5A55-48b8-9B1C-43F15A9ADE07";
			this._flashControl.Dock = DockStyle.Fill;
			this._flashControl.FlashProperty_AlignMode = 0;
			this._flashControl.FlashProperty_AllowScriptAccess = "";
			this._flashControl.FlashProperty_BackgroundColor = -1;
			this._flashControl.FlashProperty_Base = "";
			this._flashControl.FlashProperty_BGColor = "";
			this._flashControl.FlashProperty_DeviceFont = false;
			this._flashControl.FlashProperty_EmbedMovie = false;
			this._flashControl.FlashProperty_FlashVars = "";
			this._flashControl.FlashProperty_FrameNum = -1;
			this._flashControl.FlashProperty_Loop = true;
			this._flashControl.FlashProperty_Menu = false;
			this._flashControl.FlashProperty_Movie = "";
			this._flashControl.FlashProperty_MovieData = "";
			this._flashControl.FlashProperty_Playing = true;
			this._flashControl.FlashProperty_Quality = 1;
			this._flashControl.FlashProperty_Quality2 = "High";
			this._flashControl.FlashProperty_SAlign = "";
			this._flashControl.FlashProperty_Scale = "ShowAll";
			this._flashControl.FlashProperty_ScaleMode = 0;
			this._flashControl.FlashProperty_Stacking = "";
			this._flashControl.FlashProperty_SWRemote = "";
			this._flashControl.FlashProperty_WMode = "Window";
			this._flashControl.HandleKeys = false;
			this._flashControl.Location = new Point(0, 0);
			this._flashControl.Name = "_flashControl";
			this._flashControl.Size = new Size(810, 610);
			this._flashControl.StandardMenu = false;
			this._flashControl.TabIndex = 0;
			this._flashControl.Text = "_flashControl";
			this._flashControl.TransparentMode = false;
			this._flashControl.OnIsInputKey += new f_in_box__control.OnIsInputKeyHandler(_flashControl_OnIsInputKey);
			this._flashControl.SizeChanged += new EventHandler(_flashControl_SizeChanged);
			this._flashControl.PreviewKeyDown += new PreviewKeyDownEventHandler(_flashControl_PreviewKeyDown);
			
			this._flashControl.MouseDown += new MouseEventHandler(_flashControl_MouseDown);
		}
		#endregion

		public PageEditorControl(SWFControl timeLine) {
			_desigenControl = DesignControl.Manager;
			_timeLine = timeLine;
			_createComponentCompleteDelegate = new CreateComponentCompleteDelegate(CS_CreateComponentCompleteCallBack);
			InitializeComponent();
			startSocket(null, null);
			

			currentBase = "file://C|";

			Uri url = new Uri(FileManager.Current.RootTemporaryDirectory);
			currentBase = url.AbsoluteUri + "/";
			

            _timeLine.FlashCall += new f_in_box__control.OnFlashCallEventHandler(TimeLine_FlashCall);
            _timeLine.Storage = MemoryStorage.Current;
			_timeLine.Base = currentBase;

			_timeLine.LoadMovie(_timeLine.Base + "/TimeLine.swf");
             
            _flashControl.FlashProperty_Base = currentBase;
            _flashControl.AxCode.OnLoadExternalResourceByFullPath += new f_in_box__lib.AxCode.OnLoadExternalResourceByFullPathEventHandler(AxCode_OnLoadExternalResourceByFullPath);

            ModelImage.Editor = this;
            _defaultSize = new Size(810, 610);
            base.Size = _defaultSize;
		}

		void AxCode_OnLoadExternalResourceByFullPath(object sender, string url, Stream stream, ref bool handled) {
			BinaryReference result = null;
            int max = 500000;
            bool local = true;
            if (url.Contains(flvbase)) {
                url = url.Replace(flvbase, currentBase);
                local = false;
            }
			if (url.StartsWith(currentBase)) {
				
				string path = url.Substring(currentBase.Length).Replace("/", "\\");
				int point = Math.Max(path.IndexOf("%"), path.IndexOf("?"));
				if (point != -1) {
					path = path.Substring(0, point);
				}
				while (path.StartsWith("\\")) {
					path = path.Substring(1);
				}
                result = MemoryStorage.Current[path];
			}
            if (result != null) {
                if(local || result.Length <= max)
                {
                    byte[] data = File.ReadAllBytes(result.LockFile());
                    result.UnlockFile();                
                    stream.Write(data, 0, data.Length);           
                }
                else
                {
                    // flv file larger than the max length
                    // Read a part of it and stream that 
                    byte[] data = new byte[max];
                     using (Stream reader = result.OpenReadOnlyStream())
                     {
                         reader.Read(data, 0, data.Length);
                         reader.Close();
                     }

                     stream.Write(data, 0, data.Length);
                    
                }
				stream.Flush();
				stream.Close();
				handled = true;
			} else {
				handled = false;
			}
        }

		internal Size DefaultSize {
			get { return _defaultSize; }
		}

		internal Size ActualSize {
			get { return base.Size; }
			set { base.Size = value; }
		}
		
		new public Size Size {
			get {
				return _defaultSize;
			}
			set {
			}
		}

		public AspectRatio AspectRatio {
			get { return _aspectRatio; }
			set {
				if (!_aspectRatio.Equals(value)) {
					_aspectRatio = value;
					if (_initialized) {
						CallFunction(ASFunction.ASFunctionName.AS_setAspectRatio, new string[] { _aspectRatio.Horizontal.ToString(), _aspectRatio.Vertical.ToString() });
					}
				}
			}
		}

		public bool ShowGrid {
			get { return _showGrid; }
			set {
				if (_showGrid != value) {
					_showGrid = value;
					if (_initialized) {
						CallFunction(ASFunction.ASFunctionName.AS_showGrid, new string[] { _showGrid.ToString().ToLower() });
					}
				}
			}
		}

		public bool ShowTheme {
			get { return _showTheme; }
			set {
				if (_showTheme != value) {
					_showTheme = value;
					if (_showTheme) {
						CallFunction(ASFunction.ASFunctionName.AS_showTheme);
					} else {
						CallFunction(ASFunction.ASFunctionName.AS_hideTheme);
					}
				}
			}
		}

		public Color GridColor {
			get { return _gridColor; }
			set {
				if (!_gridColor.Equals(value)) {
					_gridColor = value;
					if (_initialized) {
						CallFunction(ASFunction.ASFunctionName.AS_gridColor, new object[] { FBColorPicker.ColorToHex(_gridColor) });
					}
				}
			}
		}

		public int GridSpacing {
			get { return _gridSpacing; }
			set {
				if (_gridSpacing != value) {
					_gridSpacing = value;
					if (_initialized) {
						CallFunction(ASFunction.ASFunctionName.AS_gridSpacing, new object[] { _gridSpacing.ToString() });
					}
				}
			}
		}

		public bool Initialized {
			get {
				return _initialized;
			}
		}

		internal void Stop() {
			if (_firstStop) {
				_firstStop = false;
			} else {
				_stopped = true;
				_flashControl.OnFlashCall -= new f_in_box__control.OnFlashCallEventHandler(FlashCall);
			}
		}

		internal void Reset() {
			Reset(null);			
		}

		internal void Reset(object o) {

			if (!IsDisposed) { 
				if (!Monitor.TryEnter(InitializingLock)) { 
					return;
				}
				HardReset();
				_functionIndex = 1;
				_initialized = false; 

                try
                {
                    if (_editMode)
                    {
                        _editMode = false;
                        _flashControl.HandleKeys = false;
                    }

                    _timeLine.CallFunction(new ASFunction(ASFunction.ASFunctionName.AS_init, new object[] { _id.ToString() }).Invoke);

                    socketDisconnect();

                    if (_desigenControl.Model == null)
                    {
                        return;
                    }
                    if (DesignControl.LoadCanceled)
                    {
                        return;
                    }
                    _flashControl.FlashMethod_LoadMovie(0, currentBase + "/PageEditor.swf?port=" + port + "&time=" + (DateTime.Now.ToFileTimeUtc()));
                    _stopped = false;
                    _flashControl.OnFlashCall += new f_in_box__control.OnFlashCallEventHandler(FlashCall);
                    
                }
                catch (AccessViolationException ave)
                {
                    printException(ave);
                }
                catch (System.Runtime.InteropServices.COMException cmex)
                {
                    printException(cmex);
                }
                finally {
                    Monitor.Exit(InitializingLock); 
                }
			}
		}

		private void HardReset() {
			if (this.InvokeRequired) {
				this.Invoke(new EventHandler(HardReset));
				return;
			}
			HardReset(null, EventArgs.Empty);
			
		}

		private void HardReset(object o, EventArgs e) {			
			_initialized = false;
			policyRequested = false;			
			this.SuspendLayout();
			Size oldSize = _flashControl.Size;

			try {
				_flashControl.OnFlashCall -= new f_in_box__control.OnFlashCallEventHandler(FlashCall);
				_flashControl.AxCode.OnLoadExternalResourceByFullPath -= new f_in_box__lib.AxCode.OnLoadExternalResourceByFullPathEventHandler(AxCode_OnLoadExternalResourceByFullPath);
				Controls.Remove(_flashControl);
				
				_flashControl.OnIsInputKey -= new f_in_box__control.OnIsInputKeyHandler(_flashControl_OnIsInputKey);				
				_flashControl.PreviewKeyDown -= new PreviewKeyDownEventHandler(_flashControl_PreviewKeyDown);
				_flashControl.SizeChanged -= new EventHandler(_flashControl_SizeChanged);
				_flashControl.MouseDown -= new MouseEventHandler(_flashControl_MouseDown);
				_flashControl.Dispose();
			} catch (Exception ex) {
				printException(ex);
			}

			_flashControl = new f_in_box__control();
			initFlash();
			_flashControl.FlashProperty_BGColor = FBColorPicker.ColorToHex(BackColor);
			Controls.Add(_flashControl);
			_flashControl.Size = oldSize;
			_flashControl.FlashProperty_Base = currentBase;
			_flashControl.AxCode.OnLoadExternalResourceByFullPath += new f_in_box__lib.AxCode.OnLoadExternalResourceByFullPathEventHandler(AxCode_OnLoadExternalResourceByFullPath);
			ResumeLayout();
		}

		private static void printException(Exception exp) {
			String s = "\r\nX-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X\r\n";
			s += "Flash COM ERROR: \r\n";
			s += exp.GetType().ToString() + "\r\n";
			s += exp.Message + "\r\n";
			s += exp.StackTrace + "\r\n";
			s += "X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X-X\r\n";
			Console.WriteLine(s);
		}

		internal String CallFunction(ASFunction asFunction) {
			return CallFunction(asFunction, false);
		}

		internal String CallFunction(ASFunction asFunction, bool synchronous) {
			return CallFunction(asFunction.Function, asFunction.Args, synchronous);
		}

		internal String CallFunction(ASFunction.ASFunctionName asFunction) {
			return CallFunction(asFunction, null, false);
		}

		internal String CallFunction(ASFunction.ASFunctionName name, object[] args) {
			return CallFunction(name, args, false);
		}

		internal String CallFunction(ASFunction.ASFunctionName name, object[] args, bool synchronous) {
			if (_stopped) {
				return String.Empty;
			}
			if (!synchronous) {
				if (_desigenControl.ApplicationManager.DebugMode) {
					Console.WriteLine(new ASFunction(name, args));
				}
				return callTCPFunction(name, args);
			} else {
				ASFunction asFunction = new ASFunction(name, args);
				if (_initialized && !IsDisposed) {
					if (_desigenControl.ApplicationManager.DebugMode) {
						Console.WriteLine(asFunction);
					}
					try {
						if(_flashControl.IsDisposed) {
							return "";
						}
						if (_flashControl.InvokeRequired) {
							f_in_box__control tempControl = _flashControl;
							_flashControl.Invoke(new EventHandler(delegate(object o, EventArgs e) {
								if (!_stopped && !tempControl.IsDisposed) {
									rv = tempControl.FlashMethod_CallFunction(asFunction.Invoke);
								}
							}));
						} else {
							rv = _flashControl.FlashMethod_CallFunction(asFunction.Invoke);
						}
						return rv;
					}catch(AccessViolationException ave){
						Console.WriteLine(asFunction);
						printException(ave);
						HardReset();
						_desigenControl.ReloadCurrentModelState();
						return ERROR;
					}catch(System.Runtime.InteropServices.COMException cmex){
						Console.WriteLine(asFunction);
						printException(cmex);
						return ERROR;
					}catch(ObjectDisposedException) {} 
				}
			}
			return ERROR;
		}

		private void FlashCall(object sender, string request) {
			ASFunction asFunction = new ASFunction(request);
			if (_desigenControl.ApplicationManager.DebugMode) {
				Console.WriteLine(asFunction);
			}
			switch (asFunction.Function) {
				case ASFunction.ASFunctionName.CS_updateImage:
					string url = asFunction.Args[0].ToString();
					ModelImage.GetImage(url);
					break;

				case ASFunction.ASFunctionName.CS_doubleClick:
					OnDoubleClick(EventArgs.Empty);
					break;

				case ASFunction.ASFunctionName.CS_selectedClicked:
					_desigenControl.CS_SelectedClicked();
					break;

				case ASFunction.ASFunctionName.CS_startKnownPropertyUpdate:
					_desigenControl.CS_StartKnownPropertyUpdate(new Guid(asFunction.Args[0].ToString()));
					break;

				case ASFunction.ASFunctionName.CS_endKnownPropertyUpdate:
					_desigenControl.CS_EndKnownPropertyUpdate(new Guid(asFunction.Args[0].ToString()));
					break;

				case ASFunction.ASFunctionName.CS_updateKnownComponentProperty:
					_desigenControl.CS_UpdateKnownComponentProperty(new Guid(asFunction.Args[0].ToString()), asFunction.Args[1].ToString(), asFunction.Args[2].ToString());
					break;

				case ASFunction.ASFunctionName.CS_startMultiUpdate:
					_desigenControl.BeginCompoundDo("Update Components");
					break;

				case ASFunction.ASFunctionName.CS_endMultiUpdate:
					_desigenControl.EndCompoundDo();
					break;

				case ASFunction.ASFunctionName.CS_updateComponentProperty:
					_desigenControl.CS_UpdateComponentProperty(new Guid(asFunction.Args[0].ToString()), new Guid(asFunction.Args[1].ToString()), asFunction.Args[2].ToString(), asFunction.Args[3].ToString());
					break;

				case ASFunction.ASFunctionName.CS_loadComplete:
					_initialized = true;
					start(null);

					break;

				case ASFunction.ASFunctionName.CS_createComponentComplete:
					ThreadPool.QueueUserWorkItem(new WaitCallback(CS_CreateComponentCompleteCallBack), asFunction);
					break;

				case ASFunction.ASFunctionName.CS_deselectAll:
					_desigenControl.CS_DeselectAll();
					break;

				case ASFunction.ASFunctionName.CS_selectRange:
					_desigenControl.CS_SelectRange(asFunction.Args[0] as string[]);
					break;

				case ASFunction.ASFunctionName.CS_replaceSelection:
					_desigenControl.CS_ReplaceSelection(new Guid(asFunction.Args[0].ToString()));
					break;

				case ASFunction.ASFunctionName.CS_addToSelection:
					_desigenControl.CS_AddToSelection(new Guid(asFunction.Args[0].ToString()));
					break;

				case ASFunction.ASFunctionName.CS_removeFromSelection:
					_desigenControl.CS_RemoveFromSelection(new Guid(asFunction.Args[0].ToString()));
					break;

				case ASFunction.ASFunctionName.CS_timeLine:
					_timeLine.CallFunction(new ASFunction(ASFunction.ASFunctionName.AS_timeLine, asFunction.Args).Invoke);
					break;

				case ASFunction.ASFunctionName.CS_cut:
					_desigenControl.Cut();
					break;

				case ASFunction.ASFunctionName.CS_copy:
					_desigenControl.Copy();
					break;

				case ASFunction.ASFunctionName.CS_paste:
					_desigenControl.Paste(new Point(int.Parse(asFunction.Args[0].ToString()),
												int.Parse(asFunction.Args[1].ToString())));
					break;

				case ASFunction.ASFunctionName.CS_delete:
					_desigenControl.Delete();
					break;

				case ASFunction.ASFunctionName.CS_updateComponentDepth:
					_desigenControl.CS_UpdateComponentDepth((string[])asFunction.Args[0],
															(string[])asFunction.Args[1]);
					break;

				case ASFunction.ASFunctionName.CS_reorderControls:
					_desigenControl.ReorderControls();
					break;

				case ASFunction.ASFunctionName.CS_fonts:
					CallFunction(ASFunction.ASFunctionName.AS_fonts, new object[] { (from s in FileManager.Current.FlashFonts select s).ToArray() });
					break;

				case ASFunction.ASFunctionName.CS_fontLoadComplete:
					_desigenControl.CS_FontLoadComplete("true".Equals(asFunction.Args[0].ToString(), StringComparison.CurrentCultureIgnoreCase),
														asFunction.Args[1].ToString());
					break;

				case ASFunction.ASFunctionName.CS_enterEditMode:
					_editMode = true;
					_flashControl.HandleKeys = true;
					_desigenControl.CS_EnterEditMode();
					break;

				case ASFunction.ASFunctionName.CS_exitEditMode:
					_editMode = false;
					_flashControl.HandleKeys = false;
					_desigenControl.CS_ExitEditMode();
					break;
				
				case ASFunction.ASFunctionName.CS_align:
					_desigenControl.Align((Alignment)Enum.Parse(typeof(Alignment), asFunction.Args[0].ToString()));
					break;

				case ASFunction.ASFunctionName.CS_setPageDuration:
					_desigenControl.CS_SetPageDuration(asFunction.Args[0].ToString());
					break;
				case ASFunction.ASFunctionName.CS_saveAs:
					_desigenControl.CS_SaveAs();
					break;

				case ASFunction.ASFunctionName.CS_createGroup:
					_desigenControl.CS_CreateGroup(new Guid(asFunction.Args[0].ToString()), 
													new Guid(asFunction.Args[1].ToString()),
													asFunction.Args[2].ToString());
					break;

				case ASFunction.ASFunctionName.CS_deleteGroup:
					_desigenControl.CS_DeleteGroup(new Guid(asFunction.Args[0].ToString()), new Guid(asFunction.Args[1].ToString()));
					break;

				case ASFunction.ASFunctionName.CS_disposeComplete:
				case ASFunction.ASFunctionName.CS_editVideo:
				default:                    
					break;
			}
		}

		private void start(object o) {
			AS_Init();
			// UPDATE OPTIONS
			CallFunction(ASFunction.ASFunctionName.AS_gridColor, new object[] { FBColorPicker.ColorToHex(_gridColor) }, true);
			CallFunction(ASFunction.ASFunctionName.AS_gridSpacing, new object[] { _gridSpacing.ToString() }, true);
			CallFunction(ASFunction.ASFunctionName.AS_showGrid, new object[] { _showGrid.ToString().ToLower() }, true);

			if (!ShowTheme) {
				CallFunction(ASFunction.ASFunctionName.AS_hideTheme, null, true);
			}
			_desigenControl.StartLoadingComponents();
		}

		#region Flash Create Component
		private void CS_CreateComponentCompleteCallBack(object args) {
			if (this.InvokeRequired && !_desigenControl.LoadingModel) {
				this.Invoke(_createComponentCompleteDelegate, args);
			} else {
				creationComplete(args);
			}
		}

		private void creationComplete(object args) {
			ASFunction rv = args as ASFunction;
			if(rv != null) {
				_desigenControl.CS_CreateComponentComplete(new Guid(rv.Args[0].ToString()), rv.Args[1].ToString().Equals("true"));
			}
		}

		#endregion

		private void TimeLine_FlashCall(object sender, string request) {
			ASFunction asFunction = new ASFunction(request);
			
			if (_desigenControl.ApplicationManager.DebugMode) {
				Console.WriteLine("TimeLine: " + asFunction);
			}
			switch (asFunction.Function) {
				case ASFunction.ASFunctionName.CS_loadComplete:
					_timeLine.CallFunction(new ASFunction(ASFunction.ASFunctionName.AS_init, new Object[] { _id.ToString() }).Invoke);
					break;
                case ASFunction.ASFunctionName.CS_timeLine:
                    CallFunction(ASFunction.ASFunctionName.AS_timeLine, asFunction.Args, true);
                    break;
			}
		}

		internal void AS_Init() {
			CallFunction(ASFunction.ASFunctionName.AS_init, new object[] { _id.ToString(), _aspectRatio.Horizontal.ToString(), _aspectRatio.Vertical.ToString(), _desigenControl.CS_GetPageDuration() }, true);
		}
		internal void AS_Dispose() {
			CallFunction(ASFunction.ASFunctionName.AS_dispose);
		}
		internal Boolean AS_CreateComponent(Guid id, string swf, string className) {
			Object[] args = new object[] { id.ToString(), className.Replace('.', '/') + "/" + swf, className };
			return !CallFunction(ASFunction.ASFunctionName.AS_createComponent, args).Equals(ERROR);
		}
		internal Boolean AS_CreateGroup(Guid componentID, Guid parentID, Guid groupID, string groupName) {
			object[] args = new object[] { componentID.ToString(), parentID.ToString(), groupID.ToString(), groupName };
			return !CallFunction(ASFunction.ASFunctionName.AS_createGroup, args).Equals(ERROR);
		}
		internal Boolean AS_UpdateKnownComponentProperty(Guid componentID, string name, string value) {
			return AS_UpdateKnownComponentProperty(componentID, name, value, false);
		}
		internal Boolean AS_UpdateKnownComponentProperty(Guid componentID, string name, string value, bool synchronous) {
			object[] args = new object[] { componentID.ToString(), name, value };
			return !CallFunction(ASFunction.ASFunctionName.AS_updateKnownComponentProperty, args, synchronous).Equals(ERROR);
		}
		internal Boolean AS_CreateComponentProperty(Guid componentID, Guid parentID, string name, Object value) {
			object[] args = new object[] { componentID.ToString(), parentID.ToString(), name, value };
			return !CallFunction(ASFunction.ASFunctionName.AS_createComponentProperty, args).Equals(ERROR);
		}
		internal void AS_UpdateImage(int port) {
			if (_initialized) {
				CallFunction(ASFunction.ASFunctionName.AS_updateImage, new Object[] { port });
			}
		}
		internal void AS_CreateComponentPropertiesComplete(Guid componentID, Guid groupID) {
			object[] args = new object[] { componentID.ToString(), groupID.ToString() };
			CallFunction(ASFunction.ASFunctionName.AS_createComponentPropertiesComplete, args);
		}

		internal void AS_PageLoadComplete() {
			CallFunction(ASFunction.ASFunctionName.AS_pageLoadComplete);
		}

		internal void AS_UpdateComponentProperty(Guid componentID, Guid propertyID, string name, Object value) {
			object[] args = new object[] { componentID.ToString(), propertyID.ToString(), name, value };
			CallFunction(ASFunction.ASFunctionName.AS_updateComponentProperty, args);
		}
		internal void AS_DeleteGroup(Guid componentID, Guid groupID) {
			object[] args = new object[] { componentID.ToString(), groupID.ToString() };
			CallFunction(ASFunction.ASFunctionName.AS_deleteGroup, args);
		}
		internal void AS_DestroyComponent(Guid id) {
			Object[] args = new object[] { id.ToString() };
			CallFunction(ASFunction.ASFunctionName.AS_destroyComponent, args, true);
		}
		internal void AS_LoadFont(string fontFamily) {
			if (!String.IsNullOrEmpty(fontFamily)) {
				Object[] args = new object[] { fontFamily };
				CallFunction(ASFunction.ASFunctionName.AS_loadFont, args, true);
			}
		}
		internal void AS_PreloadImage(string url) {
			Object[] args = new object[] { url };
			CallFunction(ASFunction.ASFunctionName.AS_preloadImage, args, true);
		}
		internal void AS_ReplaceSelection(Guid id) {
			Object[] args = new object[] { id.ToString() };
			CallFunction(ASFunction.ASFunctionName.AS_replaceSelection, args);
		}
		internal void AS_AddToSelection(Guid id) {
			object[] args = new object[] { id.ToString() };
			CallFunction(ASFunction.ASFunctionName.AS_addToSelection, args);
		}
		internal void AS_RemoveFromSelection(Guid id) {
			object[] args = new object[] { id.ToString() };
			CallFunction(ASFunction.ASFunctionName.AS_removeFromSelection, args);
		}
		internal void AS_DeselectAll() {
			CallFunction(ASFunction.ASFunctionName.AS_deselectAll);
		}
		internal void AS_EditorResized() {
			CallFunction(ASFunction.ASFunctionName.AS_editorResized);
		}
		internal void AS_AddComponentsToStage() {
			CallFunction(ASFunction.ASFunctionName.AS_addComponentsToStage, null);
		}
		internal void AS_UpdateComponentDepth(string[] id, string[] z) {
			CallFunction(ASFunction.ASFunctionName.AS_updateComponentDepth, new object[] {id, z}, true);
		}
		internal void AS_UpdateAppearance(string id,
											string x, string y,
											string width, string height,
											string rotation,
											string scaleX, string scaleY,
											string skewX, string skewY,
											string isFlipped) {
			CallFunction(ASFunction.ASFunctionName.AS_updateAppearance, new String[] {id, x, y, width, height, rotation,
			                                                            scaleX, scaleY, skewX, skewY, isFlipped});
		}

		internal String AS_GetCurrentTime() {
			string request = CallFunction(ASFunction.ASFunctionName.AS_getCurrentTime, new string[] { }, true);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(request);
			return doc.DocumentElement.InnerText;
		}

		internal Bitmap AS_ComponentSnapshot(Guid id, bool transparency) {
			string request = CallFunction(ASFunction.ASFunctionName.AS_componentSnapshot, new string[] { id.ToString(), transparency.ToString().ToLower() }, true);
			try {
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(request);
				System.Drawing.Image img = System.Drawing.Image.FromStream(new MemoryStream(Convert.FromBase64String(doc.DocumentElement.InnerText)));
				return img as Bitmap;
			} catch { }
			return null;
		}

		public void ReloadTheme() {
			CallFunction(ASFunction.ASFunctionName.AS_reload);
		}

		private void _flashControl_PreviewKeyDown(Object sender, PreviewKeyDownEventArgs e) {
			if (!_editMode) {
				if (e.KeyCode == Keys.Delete) {
					_desigenControl.Delete();
				} else if (e.Control) {
					switch(e.KeyCode) {
						case Keys.X:
							_desigenControl.Cut();
							break;
						case Keys.C:
							_desigenControl.Copy();
							break;
						case Keys.V:
							_desigenControl.Paste();
							break;
						case Keys.A:
							_desigenControl.SelectAll();
							break;
						case Keys.G:
							if(e.Shift) {
								_desigenControl.Ungroup();
							} else {
								_desigenControl.Group();
							}
							break;
					}
				}
			}
		}

		private void _flashControl_SizeChanged(object sender, EventArgs e) {
			if (_initialized) {
				AS_EditorResized();
			}
		}

		internal void UpdateImage() {
			ModelImage.UpdateImage();
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			Rectangle stringRect = Rectangle.Intersect(_imageArea, e.ClipRectangle);
			if (_imageArea.IsEmpty || !(stringRect.Size == e.ClipRectangle.Size)) {
				Rectangle bound = e.ClipRectangle;
				if (!bound.IsEmpty) {
					_imageArea = new Rectangle(e.ClipRectangle.Location, e.ClipRectangle.Size);
				}
			}
		}

		public override void Refresh() {
			_flashControl.Refresh();
			base.Refresh();
		}

		internal Bitmap GetSnapshot() {
			Bitmap image = ModelImage.CurrentImage as Bitmap;
			if (image != null && !_imageArea.IsEmpty) {
				try {
					float imageWidth = _imageArea.Width;
					float imageHeight = _imageArea.Height;
					if (_clonedImage != null) {
						_clonedImage.Dispose();
					}
					_clonedImage = image.Clone(new RectangleF(0, 0, imageWidth, imageHeight), image.PixelFormat);
				} catch (OutOfMemoryException e) {
					e.PrintStackTrace();
					return null;
				}
				return _clonedImage;
			} else {
				return null;
			}
		}

		#region Flash Key Events
		private void _flashControl_OnIsInputKey(object sender, Keys keyData, ref bool InputKey) {
			switch (keyData) {
				case Keys.Tab:
				case Keys.Enter:
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					InputKey = true;
					break;
			}		
		}

		void _flashControl_MouseDown(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Right) {
				CallFunction(new ASFunction(ASFunction.ASFunctionName.AS_rightClick), true);
			}
			if (!_editMode) {
				this.Focus();				
				OnMouseDown(e);
			}
		}
		#endregion

		#region Overrides
		protected override void OnBackColorChanged(EventArgs e) {
			base.OnBackColorChanged(e);
			_flashControl.FlashProperty_BGColor = FBColorPicker.ColorToHex(BackColor);
		}
		protected override void OnSystemColorsChanged(EventArgs e) {
			base.OnSystemColorsChanged(e);
			_flashControl.FlashProperty_BGColor = FBColorPicker.ColorToHex(BackColor);
		}
		#endregion

		#region tcp_stuff

		private int FunctionIndex {
			get {
				if(_functionIndex == Int32.MaxValue) {
					_functionIndex = 1;
				}
				return _functionIndex++;
			}
		}


		private object socketSendLock = new object();

		private void callTCPFunction(Object function) {
			GenericItem<ASFunction.ASFunctionName, object[]> entry = function as GenericItem<ASFunction.ASFunctionName, object[]>;
			callTCPFunction(entry.Key, entry.Value);
		}

		private string callTCPFunction(ASFunction.ASFunctionName name, object[] args) {
			if (DesignControl.LoadCanceled || _stopped) {
				return ERROR;
			}
			if (_desigenControl.LoadingModel && !_flashControl.InvokeRequired) {
				ThreadPool.QueueUserWorkItem(new WaitCallback(callTCPFunction), new GenericItem<ASFunction.ASFunctionName, object[]>(name, args));
			} else if (_flashControl.InvokeRequired && (flashConnection == null || !flashConnection.Connected)) {
				// Without the movie's socket (the stand-in player keeps none) the call is made on the
				// window thread; like a socket send it is not waited for, as callers may hold locks
				// the window thread needs.
				_flashControl.BeginInvoke(new MethodInvoker(delegate { CallFunction(name, args, true); }));
			} else {
				lock (socketSendLock) {
					// Create a memory stream
					MemoryStream stream = new MemoryStream();

					// Create a custom binary writer
					BinaryWriter writer = new BinaryWriter(stream);

					// Write out all the dummy header info
					writer.Write((ushort)0);
					
					// Write out the function id
					writer.Write(FunctionIndex);

					// Write out the length of the function
					char[] functionChars = name.ToString().ToCharArray();
					writer.Write((ushort)functionChars.Length);

					// Write out the function as a UTF-8 chars
					writer.Write(functionChars);

					// Write out all the features 
					if (args != null) {
						foreach (object o in args) {
							string s = o.ToString();

							// patch for updating depths from the model
							if (o is string[]) {
								s = '\0' + string.Join("\0", o as string[]);
								if ((o as string[]).Length > 0) {
									s += '\0';
								}
							}

							// Store each item as UTF-8
							byte[] bytes = Encoding.UTF8.GetBytes(s);

							// Write out the feature length
							writer.Write((ushort)bytes.Length);

							// Write out the feature
							writer.Write(bytes);
						}
					}

					// Write out the 0xFFFF footer
					writer.Write((ushort)0xFFFF);

					// Write out the final length in the position header
					ushort finalLength = (ushort)(writer.BaseStream.Position - 2);
					writer.BaseStream.Position = 0;
					writer.Write(finalLength);

					// Convert our fancy stream into a reader for delivery
					byte[] requestBytes = stream.ToArray();

					// If the socket is disconnected, reconnect it
					if (flashConnection == null || !flashConnection.Connected) {
						if (!reconnect()) {
							return CallFunction(name, args, true);
						}
					}
					// Flash will occasionally screw this up a ton, so just
					// bail out young and be done with it
					if(DesignControl.LoadCanceled || flashConnection == null) {
						return ERROR;
					}
					try {
						Byte[] sendData = requestBytes;
						SocketAsyncEventArgs e = new SocketAsyncEventArgs();
						e.SetBuffer(sendData, 0, sendData.Length);
						flashConnection.SendAsync(e);
					} catch (SocketException) {				

						// Since we're now using the model to restore the 
						// page rather than the flash page, we need to 
						// stop the page when an exception is caught while
						// socket writing an async event to avoid duplicate,
						// reloads and multiple exception dialogs
						if (!DesignControl.LoadCanceled && !_stopped) {
							Stop();

							MessageBox.Show("We’re sorry, but your most recent activity generated an error in Belnotro." + System.Environment.NewLine + "The Page will now reset with its current elements.", "Belnotro");
							ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(object o) {							
								_desigenControl.ReloadCurrentModelState();
							}));
							return ERROR;
						}
						
					}
				}
			}	
			return string.Empty;
		}

		private bool reconnect() {
			if (flashConnection != null) {
				flashConnection.Close();
				flashConnection = null;
			}

			// Ask the movie to try to reconnect
			string result = CallFunction(ASFunction.ASFunctionName.AS_reconnect, null, true);
			if(result != "<string>OK</string>") {
					return false;
			}

			AutoResetEvent sync = new AutoResetEvent(false);

			current.BeginAccept(
				new AsyncCallback(acceptSocket),
				sync
				);

			// Wait for another Flash Connection to come
			if (!sync.WaitOne(4000, false)) {
				return false;
			}

			return true;
		}

		private void acceptSocket(IAsyncResult result) {
			flashConnection = current.EndAccept(result);
			((AutoResetEvent)result.AsyncState).Set();

		}

		private void socketDisconnect() {
			if(flashConnection != null) {
				flashConnection.Close();
				flashConnection = null;
			}
		}

		private void startSocket(object o, EventArgs e) {
			if(current == null) {
				// create server listening socket
				current = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

				// start listen for connection request
				Socket listeningSocket = current;
				IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Loopback, 0);
				listeningSocket.Bind(localEndPoint);
				listeningSocket.Listen(1000);
				port = ((IPEndPoint)current.LocalEndPoint).Port;
			}
		}
		#endregion
	}
}
