// Stand-in for the PowerPoint application objects of the Office interop (Application,
// ApplicationClass, Presentations, Presentation, PageSetup, Slides, Slide, Master). No PowerPoint
// runs here: Presentations.Open reads a .pptx file with DocumentFormat.OpenXml and reports itself
// as PowerPoint 2007 ("12.0"), the version that reads that format.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
	public interface Application
	{
		string Version { get; }
		Presentations Presentations { get; }
		MsoTriState Visible { get; }
		void Quit();
	}

	public class ApplicationClass : Application
	{
		private readonly Presentations m_presentations = new Presentations();

		public string Version
		{
			// Always 12.0 in this stub; the real Application reports the version of the PowerPoint
			// that is installed.
			get { return "12.0"; }
		}

		public Presentations Presentations
		{
			get { return m_presentations; }
		}

		/// <summary>The stand-in has no window.</summary>
		public MsoTriState Visible
		{
			get { return MsoTriState.msoFalse; }
		}

		/// <summary>
		/// Empty here; the real Quit shuts PowerPoint down.
		/// </summary>
		public void Quit()
		{
		}
	}

	public class Presentations
	{
		/// <summary>Opens the file for reading; the stand-in never writes it.</summary>
		public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
		{
			// ReadOnly, Untitled and WithWindow are ignored, so the file is always opened
			// read-only with no window; real PowerPoint honors all three.
			return new Presentation(FileName);
		}
	}

	public class Presentation
	{
		private PresentationDocument m_document;
		private readonly PageSetup m_pageSetup;
		private readonly Slides m_slides;
		private readonly Master m_slideMaster;

		internal Presentation(string fileName)
		{
			m_document = PresentationDocument.Open(fileName, false);
			PresentationPart part = m_document.PresentationPart;
			OpenXmlElement root = part.Presentation;
			Directory = Path.GetDirectoryName(Path.GetFullPath(fileName));
			DefaultTextStyle = Ooxml.Child(root, "defaultTextStyle");

			// The slide size is in EMU, 12700 to the point; a file without one has PowerPoint's
			// default 10 x 7.5 inches.
			OpenXmlElement size = Ooxml.Child(root, "sldSz");
			m_pageSetup = new PageSetup(
				Ooxml.Emu(Ooxml.Attr(size, "cx"), 720f),
				Ooxml.Emu(Ooxml.Attr(size, "cy"), 540f));

			var slides = new List<Slide>();
			OpenXmlElement idList = Ooxml.Child(root, "sldIdLst");
			if (idList != null)
			{
				foreach (OpenXmlElement id in idList.ChildElements)
				{
					var slidePart = (SlidePart)part.GetPartById(Ooxml.Attr(id, "id", Ooxml.RelationshipsNamespace));
					slides.Add(new Slide(this, slidePart, slides.Count + 1));
				}
			}
			m_slides = new Slides(slides);

			SlideMasterPart masterPart = part.SlideMasterParts.FirstOrDefault();
			m_slideMaster = new Master(new Sheet(this, masterPart, masterPart));
		}

		internal string Directory { get; private set; }

		internal OpenXmlElement DefaultTextStyle { get; private set; }

		public PageSetup PageSetup
		{
			get { return m_pageSetup; }
		}

		public Slides Slides
		{
			get { return m_slides; }
		}

		public Master SlideMaster
		{
			get { return m_slideMaster; }
		}

		public void Close()
		{
			if (m_document != null)
			{
				m_document.Dispose();
				m_document = null;
			}
		}
	}

	public class PageSetup
	{
		internal PageSetup(float width, float height)
		{
			SlideWidth = width;
			SlideHeight = height;
		}

		/// <summary>In points.</summary>
		public float SlideWidth { get; private set; }

		/// <summary>In points.</summary>
		public float SlideHeight { get; private set; }
	}

	public class Slides : IEnumerable<Slide>
	{
		private readonly List<Slide> m_slides;

		internal Slides(List<Slide> slides)
		{
			m_slides = slides;
		}

		public int Count
		{
			get { return m_slides.Count; }
		}

		/// <summary>1-based, as in PowerPoint.</summary>
		public Slide this[int index]
		{
			get { return m_slides[index - 1]; }
		}

		public IEnumerator<Slide> GetEnumerator()
		{
			return m_slides.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class Slide
	{
		private readonly Sheet m_sheet;
		private readonly int m_number;
		private Shapes m_shapes;
		private SlideRange m_notesPage;

		internal Slide(Presentation presentation, SlidePart part, int number)
		{
			SlideMasterPart master = part.SlideLayoutPart != null ? part.SlideLayoutPart.SlideMasterPart : null;
			m_sheet = new Sheet(presentation, part, master);
			m_number = number;
		}

		public int SlideNumber
		{
			get { return m_number; }
		}

		public Shapes Shapes
		{
			get { return m_shapes ?? (m_shapes = new Shapes(m_sheet)); }
		}

		/// <summary>The slide's notes page; with no notes part it holds no shapes.</summary>
		public SlideRange NotesPage
		{
			get
			{
				if (m_notesPage == null)
				{
					NotesSlidePart notes = ((SlidePart)m_sheet.Part).NotesSlidePart;
					m_notesPage = new SlideRange(notes != null ? new Shapes(new Sheet(m_sheet.Presentation, notes, m_sheet.MasterPart)) : new Shapes(null));
				}
				return m_notesPage;
			}
		}

		/// <summary>True when the slide has no background of its own.</summary>
		public MsoTriState FollowMasterBackground
		{
			get { return m_sheet.BackgroundElement == null ? MsoTriState.msoTrue : MsoTriState.msoFalse; }
		}

		public ShapeRange Background
		{
			get { return m_sheet.Background(); }
		}
	}

	public class SlideRange
	{
		internal SlideRange(Shapes shapes)
		{
			Shapes = shapes;
		}

		public Shapes Shapes { get; private set; }
	}

	public class Master
	{
		private readonly Sheet m_sheet;
		private Shapes m_shapes;

		internal Master(Sheet sheet)
		{
			m_sheet = sheet;
		}

		public Shapes Shapes
		{
			get { return m_shapes ?? (m_shapes = new Shapes(m_sheet.Part != null ? m_sheet : null)); }
		}

		public ShapeRange Background
		{
			get { return m_sheet.Background(); }
		}
	}
}
