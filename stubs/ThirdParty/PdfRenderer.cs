// Stands in for Paroxe's PDF Renderer asset (namespace Paroxe.PdfRenderer). The document's pages
// are counted with the PdfPig package; the renderer is not rebuilt: RenderPageToTexture gives a
// blank texture (a new Texture2D) of the asked size, named "page N" after the page asked for. A file that can't be opened logs a line and
// counts 0 pages, which MainViewScript takes as the demo edition.
using System;
using UnityEngine;

namespace Paroxe.PdfRenderer
{
	public class PDFDocument
	{
		int pageCount;

		public PDFDocument(string filePath, string password)
		{
			try {
				UglyToad.PdfPig.ParsingOptions options = new UglyToad.PdfPig.ParsingOptions();
				options.Password = password;
				using (UglyToad.PdfPig.PdfDocument doc = UglyToad.PdfPig.PdfDocument.Open(filePath, options))
					pageCount = doc.NumberOfPages;
			} catch (Exception e) {
				Debug.Log("PDFDocument: can't open " + filePath + ": " + e.Message);
				pageCount = 0;
			}
		}

		public int GetPageCount()
		{
			return pageCount;
		}

		public PDFPage GetPage(int index)
		{
			return new PDFPage(index);
		}
	}

	public class PDFPage
	{
		public readonly int PageIndex;

		public PDFPage(int pageIndex)
		{
			PageIndex = pageIndex;
		}
	}

	public class PDFRenderer
	{
		public Texture2D RenderPageToTexture(PDFPage page, int width, int height)
		{
			Texture2D tex = new Texture2D(width, height);
			tex.name = "page " + page.PageIndex;
			return tex;
		}
	}
}
