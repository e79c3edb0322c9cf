/*
 * Shows one template in the media browser, whether it is stored locally or comes from a community
 * search result, and acts on it. The Model property looks the template up in the local store on
 * first use and caches it; if the lookup fails it builds a CommunityModelDTO from the search item
 * instead. IsLocal, IsDeletable, the drawn tile and every menu action all depend on that resolved
 * model. GetContextMenu builds a static menu, AdjustContextMenu enables its entries for the
 * current item, and ProcessMenuClick dispatches on the entry names. Actions include preview, add
 * to story, delete, upload, mail and copy to a folder.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ServiceModel;
using Belnotro.FlashPreview;
using Belnotro.FlashRecord;
using Belnotro.ModelComponentDB;
using Belnotro.ModelComponentDB.Data;
using Belnotro.ModelComponentDB.View;
using Belnotro.Domain.Management;
using Belnotro.Search.Model;
using Belnotro.UIComponents.Dialogs;
using Belnotro.UIComponents.View.CustomControls;
using Belnotro.Utils;
using Belnotro.Utils.Files;
using Belnotro.Main.Service.Domain;
using Belnotro.Main.Service.Application;
using Belnotro.DesignCenter.View;
using System.IO;
using Belnotro.AppCloud.Services;
using Belnotro.Main.Model.Domain.DTO;
using Belnotro.Main.Management.Domain;
using Belnotro.Main.View.Common;
using Belnotro.Properties;
using FenriVel.Domain.Framework.Model.Domain.Model;

namespace Belnotro.Main.View.Flybrary
{
	/// <summary>
	/// Represents an item in the media browser of type template
	/// </summary>
	public class TemplateItem : MediaItem
	{
		#region Constructors

		/// <summary>
		/// Only this constructor creates the components container, so an item built from a
		/// ResultsItem keeps components null; Dispose allows for that.
		/// </summary>
		public TemplateItem() : base()
		{
			InitializeComponent();
			AddRatingControl();
		}

		public TemplateItem(ResultsItem resultsItem) : base(resultsItem)
		{
			// AddRatingControl reads Model, which resolves through the item set by the base
			// constructor, so it must run after base(resultsItem).
			AddRatingControl();
		}

		#endregion

		#region Properties

		public override SearchQuery.Type Type
		{
			get { return SearchQuery.Type.Templates; }
		}

		/// <summary>
		/// If true, the item is stored locally and the reference is valid.
		/// Externally hosted Media/Resources will happily report false for this.
		/// </summary>
		public override bool IsLocal
		{
			// Model falls back to a CommunityModelDTO only when the local lookup fails, so any
			// other non-null model came from the local store.
			get { return (Model != null) && !(Model is CommunityModelDTO); }
		}

		/// <summary>
		/// True if the item can be deleted. Interested classes can check this
		/// to determine if they Delete() facilities are to suppressed.
		/// </summary>
		public override bool IsDeletable
		{
			// Non-local items are never deletable here, and local items are deletable only when
			// they are not a default template.
			get
			{
				if (IsLocal)
				{
					if (Model == null)
						return false;

					return (!Model.IsDefault);
				}

				return false;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// The IM "Wire Format" for Flybrary items
		/// </summary>
		/// <returns></returns>
		public override object GetDragDropData()
		{
			// SetData(object) registers the model under its own runtime type as the format, so a
			// drop target must ask for the DTO type to get it back.
			DataObject data = new DataObject();
			data.SetData(Model);
			return data;
		}

		public override void DoubleClickAction()
		{
			Preview();
		}

		/// <summary>
		/// Asks for confirmation, deletes the local template, and then refreshes its category in
		/// the finally block. The category refresh and cursor reset in finally also run when the
		/// user answers No or deletion is refused. base.Delete runs only after the success message.
		/// </summary>
		public override void Delete()
		{
			ModelLightDTO dto = Model;
			ModelDTO model = null;
			// Guid.Empty means no category to refresh; it is captured before deletion because the
			// model is gone afterwards.
			Guid refreshItem = Guid.Empty;

			if (dto.CategoryId != null)
				refreshItem = dto.CategoryId;

			Cursor.Current = Cursors.WaitCursor;

			try
			{
				string msg;
				if (IsLocal)
				{
					msg = "Delete selected Template?" +
						"\nThe template file will be permanently deleted from your system.";
				}
				else
				{
					msg = "Delete selected Template?" +
						"\nThe template file will be permanently deleted from the Belnotro Web.";
				}

				// Button2 makes No the default, so pressing Enter does not delete.
				DialogResult result = MessageBox.Show(msg, "Delete Template Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
				if (result == DialogResult.No)
					return;

				if (IsLocal)
				{
					if (IsDeletable)
					{
						model = ModelDTO.Get(dto.Id);
						if (model != null)
						{
							// If the template is the user's default selection, the preference is
							// reset to the built-in title model and saved before deletion, so it
							// never names a removed model.
							if (model.Id == UserPreferencesManager.DefaultSelectedModelId)
							{
								UserPreferencesManager.DefaultSelectedModelId = DomainConstants.DefaultTitleModelId;
								UserPreferencesManager.Save();
							}
							model.Delete();
						}
					}
					else
					{
						MessageBox.Show("Template could not be deleted.", "Template Deletion Unsuccessful", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
						return;
					}
				}
				else
				{
					if (IsDeletable)
					{
						ModelService.DeleteModel(item.ItemGuid);
					}
					else
					{
						MessageBox.Show("Template could not be deleted.", "Template Deletion Unsuccessful", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
						return;
					}
				}

				MessageBox.Show("Template successfully deleted.", "Delete Template Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			}
			finally
			{
				if (refreshItem != Guid.Empty)
				{
					ModelService.RefreshModels(refreshItem, true);
				}

				Cursor.Current = Cursors.Default;
			}

			base.Delete();
		}

		/// <summary>
		/// The menu from GetContextMenu is shared between items, so enabled states must be reset
		/// for this item before each display. Entries are found by Name, so these keys must match
		/// the names set in GetContextMenu.
		/// </summary>
		public override void AdjustContextMenu(ContextMenu contextMenu)
		{
			contextMenu.MenuItems["addToPageItem"].Enabled = EditManagerBase.Current.IsEditingMeasure;
			contextMenu.MenuItems["deleteTemplateItem"].Enabled = IsDeletable;
			// Disabling the parent "Send Template To:" entry blocks all of its targets for
			// non-local items.
			contextMenu.MenuItems["sendTemplateToItem"].Enabled = IsLocal;
		}

		protected override void ProcessMenuClick(MenuItem menuItem)
		{
			// Cases match the Name values set in GetContextMenu; names not handled here go to the
			// base class.
			switch (menuItem.Name)
			{
				case "previewTemplateItem":
					Preview();
					break;
				case "addToPageItem":
					AddToStory();
					break;
				case "deleteTemplateItem":
					Delete();
					break;
				case "marketplaceItem":
					SendToCommunity();
					break;
				case "mailRecipientItem":
					MailTo();
					break;
				case "desktopItem":
					DirectoryInfo di = new DirectoryInfo(
						Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
					CopyToDestinationPath(di.FullName);
					break;
				case "myDocumentsItem":
					DirectoryInfo doc = new DirectoryInfo(
						Environment.GetFolderPath(Environment.SpecialFolder.Personal));
					CopyToDestinationPath(doc.FullName);
					break;
				case "otherFolderItem":
					// SelectFolder returns an empty string when the dialog is not confirmed, and
					// then nothing is copied.
					string selectedPath = SelectFolder();
					if (selectedPath != string.Empty)
						CopyToDestinationPath(selectedPath);
					break;
				case "propertiesItem":
					ShowProperties();
					break;
				default:
					base.ProcessMenuClick(menuItem);
					break;
			}
		}

		/// <summary>
		/// The name line is always added; description and author are added only when not blank, and
		/// size only when positive. The title and author are limited to 80 characters, and the
		/// description is passed to WrapString with 80 and 5.
		/// </summary>
		protected override string BuildToolTipText()
		{
			StringBuilder sb = new StringBuilder();
			AddLineOfText(sb, "Name: " + LimitStringLength(item.Title, 80));
			if (item.Description != null && item.Description.Trim() != string.Empty)
				AddLineOfText(sb, "Description: " + WrapString(item.Description, 80, 5));
			if (item.Author != null && item.Author.Trim() != string.Empty)
				AddLineOfText(sb, "Author: " + LimitStringLength(item.Author, 80));
			if (item.FileSize > 0)
				AddLineOfText(sb, "Size: " + GetFormattedSize(item.FileSize));
			return sb.ToString();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Creates the rating control and centres it horizontally, 40 pixels above the bottom edge.
		/// For example, a 120-wide tile and an 80-wide control give x = 20. When no model resolves,
		/// the control keeps its default rating and read-only state.
		/// </summary>
		private void AddRatingControl()
		{
			ratingControl = new TemplateItemRating();
			ratingControl.RatingChanged += new EventHandler(ratingControl_RatingChanged);
			ratingControl.MouseClick += new MouseEventHandler(ratingControl_MouseClick);

			if (Model != null)
			{
				ratingControl.Rating = Model.Rating;
				// Community items are read-only, so rating changes are only written to locally
				// stored models.
				ratingControl.ReadOnly = !IsLocal;
			}

			int x = (this.Width - ratingControl.Width) / 2;

			ratingControl.Location = new Point(x, this.Height - 40);

			this.Controls.Add(ratingControl);
		}

		/// <summary>
		/// The child control takes the mouse click, so the tile is selected here explicitly.
		/// </summary>
		private void ratingControl_MouseClick(object sender, MouseEventArgs e)
		{
			this.Selected = true;
		}

		/// <summary>
		/// Writes the new rating onto the cached DTO.
		/// </summary>
		private void ratingControl_RatingChanged(object sender, EventArgs e)
		{
			if (Model != null)
				Model.Rating = ratingControl.Rating;
		}

		/// <summary>
		/// Fits the thumbnail into an area of (Width - 14) by (Height - 45), keeping its aspect
		/// ratio and centring it on the slack axis. The result is drawn with the title and status
		/// overlays onto TransparentCanvas.
		/// </summary>
		protected override Image BuildVisual()
		{
			ResultsTemplate ritem = item as ResultsTemplate;

			Image visual = TransparentCanvas;

			int width = this.Width - 14;
			int thumbnailHeight = this.Height - 45;
			float clipRatio = (float)thumbnailHeight / (float)width;
			Image thumbnail = item.GetThumbnailImage();
			int thumbnailWidth = thumbnail.Width;
			int thumbnailHeight2 = thumbnail.Height;
			int x = 0;
			int y = 0;
			float imageRatio = (float)thumbnailHeight2 / (float)thumbnailWidth;

			// Example with a 120×100 area (clipRatio 0.833): a 200×300 thumbnail has ratio 1.5, so
			// it becomes 66×100 with x = 27. A 300×150 thumbnail has ratio 0.5, so it becomes
			// 120×60 with y = 20.
			if (imageRatio > clipRatio)
			{
				thumbnailHeight2 = thumbnailHeight;
				thumbnailWidth = (int)(thumbnailHeight2 / imageRatio);
				x = (width - thumbnailWidth) / 2;
			}
			else
			{
				thumbnailWidth = width;
				thumbnailHeight2 = (int)(thumbnailWidth * imageRatio);
				y = (thumbnailHeight - thumbnailHeight2) / 2;
			}

			try
			{
				using (Image background = new Bitmap(width, thumbnailHeight))
				{
					using (Graphics gBack = Graphics.FromImage(background))
					{
						//This pen is used to draw the border around the selectable image.
						using (Pen borderPen = new Pen(Color.FromArgb(255, 152, 150, 144)))
						{
							gBack.Clear(Color.Transparent);
							// The white fill sits behind the thumbnail so transparent parts of it
							// show white rather than the canvas.
							gBack.FillRectangle(Brushes.White, x, y, thumbnailWidth, thumbnailHeight2);
							gBack.InterpolationMode = InterpolationMode.HighQualityBicubic;
							gBack.DrawImage(thumbnail, x, y, thumbnailWidth, thumbnailHeight2);
							// Width and height are reduced by 1 so the one-pixel border falls
							// inside the image rectangle.
							gBack.DrawRectangle(borderPen, x, y, thumbnailWidth - 1, thumbnailHeight2 - 1);
						}
					}

					using (Graphics g = Graphics.FromImage(visual))
					{
						int posX = 5;
						int posY = 5;
						// The thumbnail block is offset 7 pixels across and 5 down; the title
						// baseline follows 13 pixels below it and is truncated with "..." to Width
						// - 12.
						g.DrawImageUnscaled(background, 7, posY);
						posY += background.Height;
						string title = item.Title;
						float pFloat = this.Width - 12;
						posY += 13;
						// Checks for Name Length and Limits It
						DrawTruncatedText(g, Settings.Default.ModelsFont, Brushes.Black, pFloat, posY, ritem.Title, String.Empty, "...");

						// Web Result Overlay - 4 Pixel Horizontal Spacing, 2 Pixel Vertical Spacing
						int xPos = this.Width - 4;
						// Overlays stack from right to left, starting 4 pixels from the right edge
						// with 4-pixel gaps. The web marker shows for non-local items, and the
						// private marker shows when the search item's Status is 2.
						int yPos = 2;
						if (!IsLocal)
						{
							Image overlay = Resources.flybrary_webresultOverlay;
							xPos -= overlay.Width;
							g.DrawImageUnscaled(overlay, xPos, yPos);
							xPos -= 4;
						}
						if (ritem.SearchItem != null)
						{
							if (ritem.SearchItem.Status == 2)
							{
								Image privateResult = Resources.flybrary_privateResult;
								xPos -= privateResult.Width;
								g.DrawImageUnscaled(privateResult, xPos, yPos);
								xPos -= 4;
							}
						}
					}
				}
			}
			catch
			{
			}

			// The empty catch means any drawing failure still returns the canvas with whatever was
			// drawn before the error.
			return visual;
		}

		/// <summary>
		/// Community templates are downloaded first; a false result or an exception aborts
		/// silently. Otherwise a page is inserted using the model's Id, and the page editor gets
		/// focus.
		/// </summary>
		protected void AddToStory()
		{
			CommunityModelDTO model = Model as CommunityModelDTO;

			// Community Model - Download First
			if (model != null)
			{
				try
				{
					if (!ModelService.DownloadModel(model.ModelUrl, model.Name))
					{
						return;
					}
				}
				catch
				{
					return;
				}
			}

			StoryEditService.InsertPage(Model.Id);
			DesignControl.Manager.PageEditor.Focus();
		}

		/// <summary>
		/// The lazily resolved model is cached in modelLightDTO, first by ModelId from local
		/// storage and otherwise from the search item. It stays null, and is retried on each
		/// access, when the item is not a ResultsTemplate. Once cached it is never refreshed.
		/// </summary>
		private ModelLightDTO Model
		{
			get
			{
				if (modelLightDTO == null)
				{
					ResultsTemplate ritem = item as ResultsTemplate;
					if (ritem != null)
					{
						// Load local models
						modelLightDTO = ModelLightDTO.Get(ritem.ModelId);

						// If not found, check online
						if (modelLightDTO == null)
						{
							modelLightDTO = new CommunityModelDTO(ritem.SearchItem);
						}
					}
				}

				return modelLightDTO;
			}
		}

		/// <summary>
		/// Local templates play their component model in the preview form, and nothing happens if
		/// it cannot be loaded. Community templates play their preview URL in the web preview form.
		/// </summary>
		private void Preview()
		{
			if (IsLocal)
			{
				ComponentModel cm = ModelManager.GetComponentModel(Model.Id);
				if (cm != null)
				{
					PreviewModelForm.Instance.Play(cm);
				}
			}
			else
			{

				WebPreviewForm.Instance.Play(((ResultsTemplate)item).SearchItem.DisplayConfiguration.PreviewUrl.ToString(), item.Title);
			}
		}

		private void ShowProperties()
		{
			using (TemplateProperties dlg = new TemplateProperties(Model))
			{
				dlg.ShowDialog();
			}
		}

		/// <summary>
		/// Serializes the template to a temporary file and uploads it in two calls. The metadata
		/// goes first, and the ItemGuid it returns keys the stream upload. A timeout gets its own
		/// message, and other exceptions go to ServiceExceptionHandler. The finally block deletes
		/// the temporary file and closes the progress form, covering failures such as serialization
		/// errors.
		/// </summary>
		private void SendToCommunity()
		{
			ProgressForm.OpenProgressForm("Uploading Template...", ProgressBarStyle.Marquee, true);

			ComponentModel model = ModelManager.GetComponentModel(Model.Id);

			// Path.GetTempFileName creates an empty file, which is why FileMode.Open below
			// succeeds.
			string tempFilename = Path.GetTempFileName();
			try
			{
				using (Stream fileStream = File.Open(tempFilename, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
				{
					ModelSerialization.Serialize(model, fileStream);
					// The stream is rewound after serialization so the upload reads the file from
					// its start.
					fileStream.Position = 0;

					IItemShareService itemShareService =
						AppCloud.Instance.ServiceManager.CreateItemShareService();

					AppCloud.Model modelInfo = new AppCloud.Model();
					modelInfo.ItemGuid = model.ID;
					modelInfo.ItemType = AppCloud.ItemType.Model;
					modelInfo.Name = model.Name;
					modelInfo.Status = 1;
					modelInfo.CategoryGuid = model.CategoryId;
					modelInfo.Description = model.Description;
					modelInfo.FileSize = (int)fileStream.Length;
					modelInfo.KeywordText = model.KeywordsAsString;

					try
					{
						modelInfo = (AppCloud.Model)itemShareService.UploadItemInformation(modelInfo);

						// The file size was taken from the stream length and cast to int before
						// this upload.
						modelInfo = (AppCloud.Model)itemShareService.UploadItem(
							new Belnotro.AppCloud.Services.ItemStreamMessage(modelInfo.ItemGuid, fileStream)).Item;

						ProgressForm.CloseProgressForm();
						MessageBox.Show("Template uploaded successfully", "Template Upload");
					}
					catch (TimeoutException)
					{
						ProgressForm.CloseProgressForm();
						MessageBox.Show("There was an error connecting to belnotro.example. Please try again.", "Communication Error");
					}
					catch (Exception ex)
					{
						ProgressForm.CloseProgressForm();
						ServiceExceptionHandler.HandleException(ex);
					}
				}
			}
			finally
			{
				File.Delete(tempFilename);
				ProgressForm.CloseProgressForm();
			}
		}

		static void progressFormAdd_Clicked(object sender, EventArgs e)
		{
			ProgressForm.CloseProgressForm();
		}

		/// <summary>
		/// Exports the template as a .fpt attachment in the email attachment directory, then opens
		/// a MAPI mail dialog. The save dialog appears only while the name is invalid, so a valid
		/// name skips it; Cancel ends without sending.
		/// </summary>
		private void MailTo()
		{
			string subject = string.Format("A Belnotro Template for You");
			string body = string.Format("Check out this Belnotro Template I created!");
			string tempLocation = String.Empty;

			MapiMailMessage mail = new MapiMailMessage(subject, body);
			ComponentModel model = null;

			string path = FileManager.Current.EmailAttachmentDirectory;

			//..: Embed Model :..//
			if (Model != null)
			{
				model = ModelManager.GetComponentModel(Model.Id);
				if (model != null)
				{
					// Varible to store the result of the SaveAs Dialog
					DialogResult dlgResult;

					// Get the Model data from the database
					ModelDTO dto = ModelDTO.Get(model.ID);

					// Create the default data for the SaveAs Dialog
					string name = model.Name;
					string creator = Environment.UserName;
					string description = string.Empty;
					if (dto != null)
						description = dto.Description;

					// SaveAs Dialog
					using (ModelSaveAsDialog dlg = new ModelSaveAsDialog())
					{
						// Each pass pre-fills the dialog with the last values and trims what comes
						// back. The loop exits only on a valid name or a cancel.
						while (!Belnotro.Domain.Validation.ModelValidation.IsModelNameValid(name))
						{
							dlg.ModelName = name;
							dlg.Description = description;
							dlg.Creator = creator;
							dlg.StartPosition = FormStartPosition.CenterParent;
							// The dialog should be called with the main form
							dlgResult = dlg.ShowDialog(PathManagerApplication.PathManager);

							// Trim the string data for sanity sake
							name = dlg.ModelName.Trim();
							description = dlg.Description.Trim();
							creator = dlg.Creator.Trim();

							// Loop until the user cancel's the save dialog or enters a valid name
							if (dlgResult == DialogResult.Cancel)
								return;
						}
					}
					// All is valid so lets assign the names to the model
					model.Name = name;
					model.Creator = creator;
					model.Description = description;

					// Illegal file-name characters are stripped from the name, so two names that
					// differ only in such characters map to the same file.
					tempLocation = Path.Combine(path, String.Format("{0}.{1}",
										FileUtil.StripIllegalFileNameCharatcers(model.Name), "fpt"));

					// Any earlier export with the same name is deleted first, so the existence
					// check after Serialize reflects this export.
					if (File.Exists(tempLocation))
						File.Delete(tempLocation);

					ModelSerialization.Serialize(model, tempLocation);

					if (File.Exists(tempLocation))
						mail.Files.Add(tempLocation);
				}
			}

			//..: Send the Email :..//

			if (mail.Files.Count > 0)
			{
				mail.ShowDialog();
			}
			else
			{
				// output error then return
				MessageBox.Show("Error exporting template for emailing.");
			}
		}

		/// <summary>
		/// Saves the template as a .fpt file in destinationPath under a validated name. The same
		/// prompt loop as MailTo is seeded from the model's name, description and creator. An
		/// existing file is replaced only when the user answers Yes to the YesNoCancel prompt.
		/// </summary>
		private void CopyToDestinationPath(string destinationPath)
		{
			string fileName = string.Empty;
			string filePath = string.Empty;
			ComponentModel model = null;

			using (ModelSaveAsDialog dlg = new ModelSaveAsDialog())
			{
				string name = string.Empty;
				string description = string.Empty;
				string creator = string.Empty;
				bool continueWithSave = true;

				if (Model != null)
				{
					name = Model.Name;
					description = Model.Description;
					creator = Model.Creator;

					DialogResult result;

					// Check if model name is valid (we can't allow certain symbols in files.
					while (!Belnotro.Domain.Validation.ModelValidation.IsModelNameValid(name))
					{
						dlg.ModelName = name;
						dlg.Description = description;
						dlg.Creator = creator;
						dlg.StartPosition = FormStartPosition.CenterParent;

						// The dialog should be called with the main form
						result = dlg.ShowDialog(PathManagerApplication.PathManager);

						// Trim the string data for sanity sake
						name = dlg.ModelName.Trim();
						description = dlg.Description.Trim();
						creator = dlg.Creator.Trim();

						// Loop until the user cancels the save dialog or enters a valid name
						if (result == DialogResult.Cancel)
							return;
					}

					filePath = Path.Combine(destinationPath, String.Format("{0}.{1}",
						FileUtil.StripIllegalFileNameCharatcers(name), "fpt"));

					// If file already exists, prompt for overwrite
					if (File.Exists(filePath))
					{
						result = Announcer.Display(string.Format("File {0} exists. Replace?", filePath), 
							"File Exists", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
						if (result != DialogResult.Yes)
						{
							continueWithSave = false;
						}
					}

					// All is valid so lets assign the names to the model
					if (continueWithSave)
					{
						// The component model is loaded only after the name and overwrite checks
						// pass; a null model writes nothing.
						model = ModelManager.GetComponentModel(Model.Id);
						if (model != null)
						{
							model.Name = name;
							model.Description = description;

							// Export template
							ModelSerialization.Serialize(model, filePath);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the chosen folder, or string.Empty when the dialog is not confirmed with OK.
		/// </summary>
		private static string SelectFolder()
		{
			string selectedPath = string.Empty;

			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				dlg.RootFolder = System.Environment.SpecialFolder.MyComputer;
				dlg.Description = "Please select a directory below:";
				dlg.ShowNewFolderButton = true;

				DialogResult result = dlg.ShowDialog();

				if (result == DialogResult.OK)
				{
					selectedPath = dlg.SelectedPath;
				}
			}

			return selectedPath;
		}

		#endregion
		#region Context Menu

		/// <summary>
		/// Builds a static menu that can serve all template items, with every clickable entry wired
		/// to MenuItemClicked. The names set here are the keys used by AdjustContextMenu and
		/// ProcessMenuClick. The "Send Template To:" parent has no click handler of its own and
		/// only groups its sub-items.
		/// </summary>
		public static ContextMenu GetContextMenu()
		{
			ContextMenu contextMenu = new ContextMenu();
			MenuItem menuItem = null;

			// Add Item Context Menu
			menuItem = new MenuItem();
			menuItem.Name = "previewTemplateItem";
			menuItem.Text = "Preview Template";
			menuItem.Click += new EventHandler(MenuItemClicked);
			contextMenu.MenuItems.Add(menuItem);

			menuItem = new MenuItem();
			menuItem.Name = "addToPageItem";
			menuItem.Text = "Add to Story";
			menuItem.Click += new EventHandler(MenuItemClicked);
			contextMenu.MenuItems.Add(menuItem);

			menuItem = new MenuItem();
			menuItem.Name = "deleteTemplateItem";
			menuItem.Text = "Delete Template";
			menuItem.Click += new EventHandler(MenuItemClicked);
			contextMenu.MenuItems.Add(menuItem);

			MenuItem sendSeparator = new MenuItem("-");
			contextMenu.MenuItems.Add(sendSeparator);

			MenuItem sendItem = new MenuItem();
			sendItem.Checked = false;
			sendItem.Name = "sendTemplateToItem";
			sendItem.Text = "Send Template To:";

			menuItem = new MenuItem();
			menuItem.Name = "marketplaceItem";
			menuItem.Text = "Belnotro Web";
			menuItem.Click += new EventHandler(MenuItemClicked);
			sendItem.MenuItems.Add(menuItem);

			menuItem = new MenuItem();
			menuItem.Name = "mailRecipientItem";
			menuItem.Text = "Mail Recipient";
			menuItem.Click += new EventHandler(MenuItemClicked);
			sendItem.MenuItems.Add(menuItem);

			menuItem = new MenuItem();
			menuItem.Name = "desktopItem";
			menuItem.Text = "Desktop";
			menuItem.Click += new EventHandler(MenuItemClicked);
			sendItem.MenuItems.Add(menuItem);

			menuItem = new MenuItem();
			menuItem.Name = "myDocumentsItem";
			menuItem.Text = "My Documents";
			menuItem.Click += new EventHandler(MenuItemClicked);
			sendItem.MenuItems.Add(menuItem);

			menuItem = new MenuItem();
			menuItem.Name = "otherFolderItem";
			menuItem.Text = "Other Folder...";
			menuItem.Click += new EventHandler(MenuItemClicked);
			sendItem.MenuItems.Add(menuItem);

			contextMenu.MenuItems.Add(sendItem);

			menuItem = new MenuItem();
			menuItem.Name = "propertiesItem";
			menuItem.Text = "Properties";
			menuItem.Click += new EventHandler(MenuItemClicked);
			contextMenu.MenuItems.Add(menuItem);

			return contextMenu;
		}

		#endregion

		#region IDisposable

		/// <summary>
		/// components is null for items built from a ResultsItem, hence the null check.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Fields

		private IContainer components;
		private TemplateItemRating ratingControl;
		/// <summary>
		/// Cache behind the Model property.
		/// </summary>
		private ModelLightDTO modelLightDTO;
		private PreviewModelForm preview;

		#endregion

		#region Windows Designer Generated Controls

		/// <summary>
		/// Only creates the container that Dispose releases.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
		}

		#endregion
	}
}
