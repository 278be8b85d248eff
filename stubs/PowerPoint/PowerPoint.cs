/*
 * STAND-IN for PowerPoint and its interop assemblies (Microsoft.Office.Interop.PowerPoint,
 * Microsoft.Office.Core), a host program that is not available here and is not rebuilt.
 * Only the members that PELVORIO.Entity.Portfolio calls. It keeps the slides the code builds:
 * each picture (its file, and its own size read from the file), each text box with its text,
 * and the positions and sizes the code sets. SaveAs writes that outline as plain text to the
 * file; PrintOut writes it to standard output under the active printer's name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoFalse = 0, msoTrue = -1 }
    public enum MsoTextOrientation { msoTextOrientationHorizontal = 1 }
    public enum MsoScaleFrom { msoScaleFromTopLeft = 0, msoScaleFromMiddle = 1 }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    using Microsoft.Office.Core;

    public enum PpSlideLayout { ppLayoutBlank = 12 }
    public enum PpSaveAsFileType { ppSaveAsPresentation = 1 }
    public enum PpPrintOutputType { ppPrintOutputTwoSlideHandouts = 2 }

    public class Application
    {
        public Presentations Presentations { get; } = new Presentations();
    }

    public class ApplicationClass : Application { }

    public class Presentations
    {
        public Presentation Add(MsoTriState withWindow) { return new Presentation(); }
    }

    public class Presentation
    {
        public Slides Slides { get; } = new Slides();
        public PageSetup PageSetup { get; } = new PageSetup();
        public PrintOptions PrintOptions { get; } = new PrintOptions();

        public void SaveAs(string fileName, PpSaveAsFileType fileFormat, MsoTriState embedTrueTypeFonts)
        {
            File.WriteAllText(fileName, Outline());
        }

        /// <summary>
        /// The slide range, print-to-file name, copy count and collate flag are all ignored in this
        /// stub, unlike PowerPoint, which honours them.
        /// </summary>
        public void PrintOut(int from, int to, string printToFile, int copies, MsoTriState collate)
        {
            Console.Out.Write("Printer: " + PrintOptions.ActivePrinter + Environment.NewLine + Outline());
        }

        /// <summary>
        /// Does nothing in this stub; PowerPoint closes the presentation.
        /// </summary>
        public void Close() { }

        private string Outline()
        {
            StringBuilder text = new StringBuilder();
            for (int i = 1; i <= Slides.Count; i++)
            {
                text.AppendLine("Slide " + i);
                foreach (Shape shape in Slides.Item(i).Shapes)
                    text.AppendLine("  " + shape);
            }
            return text.ToString();
        }
    }

    public class PageSetup
    {
        /// <summary>
        /// Fixed at 720 by 540 and read-only in this stub; in PowerPoint these follow the
        /// presentation's page setup and can be set.
        /// </summary>
        public float SlideWidth { get { return 720; } }
        public float SlideHeight { get { return 540; } }
    }

    public class PrintOptions
    {
        public PpPrintOutputType OutputType { get; set; }
        public string ActivePrinter { get; set; }
    }

    public class Slides
    {
        private readonly List<Slide> slides = new List<Slide>();

        public int Count { get { return slides.Count; } }

        public Slide Add(int index, PpSlideLayout layout)
        {
            Slide slide = new Slide();
            slides.Insert(index - 1, slide);
            return slide;
        }

        public Slide Item(int index) { return slides[index - 1]; }
    }

    public class Slide
    {
        public Shapes Shapes { get; } = new Shapes();
    }

    public class Shapes : List<Shape>
    {
        public Shape AddPicture(string fileName, MsoTriState linkToFile, MsoTriState saveWithDocument,
            float left, float top, float width, float height)
        {
            Shape shape = new Shape { PictureFile = fileName, Left = left, Top = top, Width = width, Height = height };
            using (Image image = Image.FromFile(fileName))
                shape.OriginalSize = image.Size;
            Add(shape);
            return shape;
        }

        public Shape AddTextbox(MsoTextOrientation orientation, float left, float top, float width, float height)
        {
            Shape shape = new Shape { Left = left, Top = top, Width = width, Height = height };
            Add(shape);
            return shape;
        }
    }

    public class Shape
    {
        internal string PictureFile;
        internal Size OriginalSize;

        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public TextFrame TextFrame { get; } = new TextFrame();
        public FillFormat Fill { get; } = new FillFormat();

        /// <summary>
        /// The scale-from argument is ignored and Left and Top never change, so this stub always
        /// scales from the top left; PowerPoint keeps the shape's centre for msoScaleFromMiddle.
        /// </summary>
        public void ScaleHeight(float factor, MsoTriState relativeToOriginalSize, MsoScaleFrom fScale)
        {
            Height = factor * (relativeToOriginalSize == MsoTriState.msoTrue ? OriginalSize.Height : Height);
        }

        public void ScaleWidth(float factor, MsoTriState relativeToOriginalSize, MsoScaleFrom fScale)
        {
            Width = factor * (relativeToOriginalSize == MsoTriState.msoTrue ? OriginalSize.Width : Width);
        }

        public override string ToString()
        {
            string place = " at " + Left + "," + Top + " size " + Width + "x" + Height;
            if (PictureFile != null)
                return "Picture " + PictureFile + " (" + OriginalSize.Width + "x" + OriginalSize.Height + ")" + place;
            return "Text" + place + ": " + TextFrame.TextRange.Text;
        }
    }

    public class TextFrame
    {
        public TextRange TextRange { get; } = new TextRange();
    }

    public class TextRange
    {
        public string Text { get; set; }
    }

    public class FillFormat
    {
        public ColorFormat ForeColor { get; } = new ColorFormat();
    }

    public class ColorFormat
    {
        public int RGB { get; set; }
    }
}
