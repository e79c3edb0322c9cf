/*
 * Sets up the video publish dialog for a given format, which defaults to MOV. It strips the
 * extension from the target path. For MOV it stores that extension as the file type; for other
 * formats it hides the file-type choice. It then saves and registers the movie and branding
 * panels.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Runtime.InteropServices;
using System.IO;
using Belnotro.Main.View.ProjectView.OptionPanels;
using Belnotro.Domain.Facade;


namespace Belnotro.Main.View.ProjectView.PublishForms
{
	public partial class MoviePublish : PublishSettingsForm
	{
		public MoviePublish(string filename)
			: this(filename, PublishSettingsForm.Format.MOV)
		{
		}
		public MoviePublish(string filename, PublishSettingsForm.Format format)
			: base(filename)
		{
			InitializeComponent();

			currentFormat = format;
			// For "C:\out\clip.mov", ext is "MOV" and _filename becomes "C:\out\clip";
			// Substring(1) drops the leading dot.
			string ext = Path.GetExtension(_filename).ToUpper().Substring(1);
			string fileonly = Path.GetFileNameWithoutExtension(_filename);
			string dir = Path.GetDirectoryName(_filename);
			_filename = Path.Combine(dir, fileonly);

			if (currentFormat == PublishSettingsForm.Format.MOV)
			{
				AttributeObjectLinkFacade aFile = GetAttribute(currentFormat + "_Type");
				aFile.Value = ext;
			}
			else if (format != PublishSettingsForm.Format.MOV)
			{
				// The form is narrowed to the options panel's width once the type selector is
				// hidden.
				movieOptions1.HideFileType();
				this.Width = movieOptions1.Width;
			}

			_panels.Clear();
			Save();
			_panels.Add(movieOptions1);
			_panels.Add(brandingOption1);

		}
	}
}
