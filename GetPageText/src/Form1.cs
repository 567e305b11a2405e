/*
 * Extracts the text of each PDF page, with one box per character, into numbered output files,
 * using a PDF control hosted on the form. Started with three arguments (input, output base, and
 * "True" to also write boxes), the process acts as a driver: it reruns itself with a start page,
 * and whenever a child reports a negative page number through the .exitCode file it restarts after
 * that page, so one failing page does not stop the rest. A child walks the pages from its start
 * page and locates each character by searching the page. It then regroups the text into reading
 * order in ReArrangeText and writes the page files. Both kinds of process kill themselves at the
 * end instead of showing the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using GetPageText.Properties;
using System.Diagnostics;
using IPDFEDITORLib;
using System.IO;
using LeafThrough;

namespace GetPageText
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Page object cached by SetRects for one document and page number, so repeated character
        /// lookups on a page reuse it; comparing the document reference makes the reload after
        /// every tenth page refresh the cache.
        /// </summary>
        private PDFEditorDocPage cacheDocPage = null;
        private PDFEditorDocument cacheDoc;
        private int cacheDocPageNum;

        public Form1()
        {
            InitializeComponent();

            // Driver and child share this file: each child overwrites it with its result before
            // exiting, and the driver reads it after WaitForExit.
            string exitCodeFileName = Application.ExecutablePath + ".exitCode";

            // Four entries (the executable plus three arguments) select driver mode; a child gets
            // a fifth entry, its start page, and runs MainFunc.
            if (Environment.GetCommandLineArgs().Length == 4)
            {
                int pageNo = 1;
                for(;;)
                {
                    CallNextProcess(pageNo);
                    int returnValue = Convert.ToInt32(File.ReadAllText(exitCodeFileName));
                    if(returnValue >= 0)
                    {
                        break;
                    }
                    else
                    {
                        // A child returns -n when page n failed, so the next child resumes at n +
                        // 1; for example -7 starts the next run at page 8. A result of 0 or more,
                        // the page count, ends the loop.
                        pageNo = -returnValue + 1;
                    }
                }
            }
            else
            {
                int returnValue = MainFunc();
                File.WriteAllText(exitCodeFileName, returnValue.ToString());

            }

            // Killing the current process ends it as soon as the work is done, so the form is
            // never shown.
            Process myProc = Process.GetCurrentProcess();
            myProc.Kill();
        }

        private int MainFunc()
        {
            int startPage = 1;
            int allPageCount = 0;

            string inputFile = Environment.GetCommandLineArgs()[1];
            string outputFile = Environment.GetCommandLineArgs()[2];
            // args[1] is the PDF path and args[2] the output base name; args[3] turns box output
            // on only when it is exactly "True".
            string getPageRectsSW = Environment.GetCommandLineArgs()[3];

            if(Environment.GetCommandLineArgs().Length > 4)
            {
                startPage = Convert.ToInt32(Environment.GetCommandLineArgs()[4]);
            }

            try
            {
                axPDFEditorShell1.SerialNumber = "YOUR_SERIAL_NUMBER";
                axPDFEditorShell1.AddLicenseBstr("Plugin.DocPDF", "YOUR_LICENSE_KEY");
                axPDFEditorShell1.StartSettingChanges();

                // RIPMemory is chosen from total physical memory in bytes: below 1,000,000,000
                // gives 128, below 2,000,000,000 gives 256, and anything else gives 512, so a
                // machine with 1.5 GB gets 256.
                uint memory = GetMemory();
                if (memory < 1000000000)
                {
                    axPDFEditorShell1.set_Setting("General", "RIPMemory", "128");
                }
                else if(memory < 2000000000)
                {
                    axPDFEditorShell1.set_Setting("General", "RIPMemory", "256");
                }
                else
                {
                    axPDFEditorShell1.set_Setting("General", "RIPMemory", "512");
                }

                axPDFEditorShell1.FinishSettingChanges();

                axPDFEditorDocumentView1.URL = inputFile;

                allPageCount = axPDFEditorDocumentView1.Document.PageCount;

                for (int pageNo = startPage; pageNo <= allPageCount; pageNo++)
                {
                    string text;
                    double areaX = 0;
                    double areaY = 0;
                    double areaW = 0;
                    double areaH = 0;

                    try
                    {
                        ((PDFEditorDocPage)axPDFEditorDocumentView1.Document.Pages[pageNo]).PageSize(ref areaX, ref areaY, ref areaW, ref areaH);
                        // The page rectangle keeps the origin that PageSize reports, while the
                        // view rectangle has the same size placed at 0,0; both go to the text-area
                        // conversion in SetRects.
                        Rectangle pageArea = new Rectangle((int)areaX, (int)areaY, (int)areaW, (int)areaH);
                        Rectangle viewArea = new Rectangle(0, 0, (int)areaW, (int)areaH);
                        try
                        {
                            // If reading the page text fails, the page continues with empty text
                            // and is later written as an empty page.
                            text = ((PDFEditorDocPage)axPDFEditorDocumentView1.Document.Pages[pageNo]).Text;
                        }
                        catch
                        {
                            text = "";
                        }

                        // Four shorts per character hold x, y, width and height, and a width of 0
                        // marks a character that has not been located yet.
                        short[] rects = new short[text.Length * 4];

                        for (int i = 0; i < rects.Length; i++)
                        {
                            rects[i] = 0;
                        }

                        try
                        {
                            double left = 0;
                            double top = 0;
                            double right = 0;
                            double bottom = 0;

                            for (int textInd = 0; textInd < text.Length; textInd++)
                            {
                                // Only characters still without a width are searched, and CR, LF
                                // and '?' are skipped. Later occurrences matched in the same pass
                                // already have a width when the outer loop reaches them.
                                if (rects[textInd * 4 + 2] == 0 && text[textInd] != '\n' && ((text[textInd] != '\r') && (text[textInd] != '?')))
                                {
                                    char target = text[textInd];
                                    int startInd = textInd;
                                    // The first, case-sensitive call finds the character on the
                                    // page, and its box is stored at this text index.
                                    if (axPDFEditorDocumentView1.Document.FindTextOnPage(target.ToString(), pageNo, 1, tagPDFEditor_FindTextOnPageType.peFindTextOnPage_MatchCase, ref left, ref top, ref right, ref bottom))
                                    {
                                        SetRects(pageNo, pageArea, viewArea, left, top, right, bottom, ref rects[startInd * 4], ref rects[startInd * 4 + 1], ref rects[startInd * 4 + 2], ref rects[startInd * 4 + 3]);
                                        startInd++;

                                        // The search is repeated with the search-results flag
                                        // added, and each hit is paired with the next text index
                                        // that holds the same character, so hits and text
                                        // occurrences are matched in order from startInd onward.
                                        while (startInd < text.Length && axPDFEditorDocumentView1.Document.FindTextOnPage(target.ToString(), pageNo, 1, tagPDFEditor_FindTextOnPageType.peFindTextOnPage_MatchCase | tagPDFEditor_FindTextOnPageType.peFindTextOnPage_MatchTextSearchResults, ref left, ref top, ref right, ref bottom))
                                        {
                                            // Advances to the next position that holds the same
                                            // character; when none is left, both loops stop.
                                            while (startInd < text.Length && text[startInd] != target)
                                            {
                                                startInd++;
                                            }

                                            if (startInd < text.Length && text[startInd] == target)
                                            {
                                                SetRects(pageNo, pageArea, viewArea, left, top, right, bottom, ref rects[startInd * 4], ref rects[startInd * 4 + 1], ref rects[startInd * 4 + 2], ref rects[startInd * 4 + 3]);
                                            }
                                            startInd++;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // A failure while locating still writes the text and the boxes found
                            // so far, then returns -pageNo so the driver continues with the next
                            // page in a new process.
                            WriteData(outputFile, pageNo, getPageRectsSW == "True", text, rects);
                            
                            return -pageNo;
                        }

                        WriteData(outputFile, pageNo, getPageRectsSW == "True", text, rects);

                        // After every tenth page the document is closed and loaded again and a
                        // collection is forced, dropping what the control built up for earlier
                        // pages.
                        if (pageNo % 10 == 0)
                        {
                            axPDFEditorDocumentView1.Document.Close();
                            axPDFEditorDocumentView1.URL = inputFile;
                            GC.Collect();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other failure on the page writes an empty-page placeholder and ends
                        // this child with -pageNo.
                        WriteData(outputFile, pageNo, getPageRectsSW == "True", "", null);

                        return -pageNo;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure before the page loop, such as in the settings or in loading the file,
                // writes the start page as empty and returns -startPage, so the driver moves past
                // it.
                WriteData(outputFile, startPage, getPageRectsSW == "True", "", null);

                return -startPage;
            }

            // The page count is 0 or more, which tells the driver that all pages are done.
            return allPageCount;
        }

        private void WriteData(string outputFile, int pageNo, bool getPageRectsSW, string text, short[] rects)
        {
            // Writes up to two files per page: <output>.<page> with the text and, when enabled,
            // <output>.rect.<page> with the boxes; empty text gets a placeholder instead.
            if (text.Length == 0)
            {
                WriteEmptyData(outputFile, pageNo, getPageRectsSW);
            }
            else
            {
                // ReArrangeText replaces both text and rects, so the files hold the reordered text
                // and boxes in matching order.
                ReArrangeText(ref text, ref rects);
                File.WriteAllText(outputFile + "." + pageNo, text);

                if (getPageRectsSW)
                {
                    WriteRects(outputFile, pageNo, rects);
                }
            }
        }

        private void  WriteRects(string outputFile, int pageNo, short[] rects)
        {
            try
            {
                // Each short is written as two little-endian bytes in x, y, width, height order,
                // giving 8 bytes per character of the written text; write errors are ignored.
                using (BinaryWriter sw = new BinaryWriter(new FileStream(outputFile + ".rect." + pageNo, FileMode.Create)))
                {
                    for (int i = 0; i < rects.Length; i++)
                    {
                        sw.Write(rects[i]);
                    }
                }
            }
            catch
            {

            }
        }

        private void WriteEmptyData(string outputFile, int pageNo, bool pageRectsSW)
        {
            try
            {
                // An empty page is written as the single character X with one all-zero box, which
                // keeps one box per character in the rect file.
                File.WriteAllText(outputFile + "." + pageNo, "X");
                if (pageRectsSW)
                {
                    using (BinaryWriter sw = new BinaryWriter(new FileStream(outputFile + ".rect." + pageNo, FileMode.Create)))
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            sw.Write((short)0);
                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// A run of characters with their boxes (four shorts each) and minmax, the bounding box of
        /// the run as x, y, width, height; every place that builds one keeps rects.Length equal to
        /// four times text.Length.
        /// </summary>
        private struct TextGroup
        {
            public string text;
            public short[] rects;
            public short[] minmax;
        }

        private List<TextGroup> CreateTextGroup(string text, short[] rects)
        {
            List<TextGroup> ret = new List<TextGroup>();

            for (int i = 0; i < text.Length; i++)
            {
                // A group starts at a character that is not CR, LF, form feed, '?', a space or an
                // ideographic space. It runs up to, but not including, the next CR LF pair or '?',
                // or to the end of the text.
                if (text[i] != '\r' && text[i] != '\n' && text[i] != '\f' && text[i] != '?' && text[i] != ' ' && text[i] != '\u3000')
                {
                    int beginInd = i;
                    int lastInd = text.Length - 1;
                    int ii;
                    for (ii = i + 1; ii < text.Length; ii++)
                    {
                        if (text[ii] == '\r' && ii + 1 < text.Length && text[ii + 1] == '\n')
                        {
                            lastInd = ii - 1;
                            break;
                        }
                        else if (text[ii] == '?')
                        {
                            lastInd = ii - 1;
                            break;
                        }
                    }

                    TextGroup tg = new TextGroup();
                    tg.text = text.Substring(beginInd, lastInd - beginInd + 1);
                    tg.rects = new short[(lastInd - beginInd + 1) * 4];

                    for (int j = 0; j < tg.rects.Length; j++)
                    {
                        tg.rects[j] = rects[beginInd * 4 + j];
                    }
                    SetMinmax(ref tg);

                    ret.Add(tg);

                    // Skips past the group. For "AB\r\nCD" the groups are "AB" and "CD": the loop
                    // increment passes over the CR, and the LF fails the start test.
                    i += tg.text.Length;
                }
            }

            return ret;
        }

        private void SetMinmax(ref TextGroup tg)
        {
            // Boxes with a negative width or height are flipped to a positive size by moving the
            // origin; for example x = 100 with width -20 becomes x = 80 with width 20. The array
            // is changed in place.
            for (int ii = 0; ii < tg.rects.Length; ii += 4)
            {
                if (tg.rects[ii + 2] < 0)
                {
                    tg.rects[ii + 2] = Math.Abs(tg.rects[ii + 2]);
                    tg.rects[ii] -= tg.rects[ii + 2];
                }
                if (tg.rects[ii + 3] < 0)
                {
                    tg.rects[ii + 3] = Math.Abs(tg.rects[ii + 3]);
                    tg.rects[ii + 1] -= tg.rects[ii + 3];
                }
            }

            tg.minmax = new short[4];
            tg.minmax[0] = tg.rects[0];
            tg.minmax[1] = tg.rects[1];
            tg.minmax[2] = tg.rects[2];
            tg.minmax[3] = tg.rects[3];
            // Starting from the first box, minmax takes the smallest x and y seen and widens or
            // heightens itself whenever a later box reaches past its current right or bottom edge.
            for (int ii = 4; ii < tg.rects.Length; ii += 4)
            {
                if (tg.minmax[0] > tg.rects[ii])
                {
                    tg.minmax[0] = tg.rects[ii];
                }
                if (tg.minmax[1] > tg.rects[ii + 1])
                {
                    tg.minmax[1] = tg.rects[ii + 1];
                }
                if ((tg.minmax[0] + tg.minmax[2]) < (tg.rects[ii] + tg.rects[ii + 2]))
                {
                    tg.minmax[2] = (short)(tg.rects[ii] + tg.rects[ii + 2] - tg.minmax[0]);
                }
                if ((tg.minmax[1] + tg.minmax[3]) < (tg.rects[ii + 1] + tg.rects[ii + 3]))
                {
                    tg.minmax[3] = (short)(tg.rects[ii + 1] + tg.rects[ii + 3] - tg.minmax[1]);
                }
            }
        }

        private void ReArrangeText(ref string text, ref short[] rects)
        {
            // The groups pass through five steps in this order: split lines at wide gaps, reduce
            // space-led pairs, pull vertical neighbours together, arrange horizontal lines, then
            // move vertical columns to the end.
            List<TextGroup> textGroup = CreateTextGroup(text, rects);

            textGroup = DivideBy2Space(textGroup);
            textGroup = Delete1Space(textGroup);
            textGroup = ReArrangeTextGroup(textGroup);
            textGroup = SortHolizontalGroup(textGroup);
            textGroup = SortVerticalGroup(textGroup);

            string resultText = "";
            // Groups are joined with no separator, so the written text has no line breaks between
            // groups.
            foreach (TextGroup tg in textGroup)
            {
                // Groups whose text is exactly a tab are left out of both the text and the boxes,
                // so the two arrays stay aligned.
                if (tg.text != "\t")
                {
                    resultText += tg.text;
                }
            }
            short[] resultRects = new short[resultText.Length * 4];

            int rectInd = 0;
            foreach (TextGroup tg in textGroup)
            {
                if (tg.text != "\t")
                {
                    for (int i = 0; i < tg.rects.Length; i++)
                    {
                        resultRects[rectInd++] = tg.rects[i];
                    }
                }
            }
            text = resultText;
            rects = resultRects;
        }

        /// <summary>
        /// A run of consecutive one-character groups that share one x, forming a column: start..end
        /// are their list indices before removal, and x is their left edge.
        /// </summary>
        private struct SortVGItem
        {
            public int start;
            public int end;
            public int x;
            public List<TextGroup> textGroup;
        }

        private List<TextGroup> SortVerticalGroup(List<TextGroup> textGroup)
        {
            List<SortVGItem> vgItems = new List<SortVGItem>();
            SortVGItem item = new SortVGItem();
            item.start = item.end = -1;
            
            // Scans backwards, so cutting out a finished run, whose indices all lie above ii,
            // leaves the indices still to be visited unchanged.
            for (int ii = textGroup.Count - 1; ii >= 0; ii--)
            {
                if (textGroup[ii].rects.Length == 4)
                {
                    // A one-character group at a new x closes the current column and opens one at
                    // this index; the same x extends the column upward by moving start down.
                    if (item.x != textGroup[ii].rects[0])
                    {
                        // Only runs of two or more groups (end greater than start) are moved; a
                        // lone single character stays where it is.
                        if (item.end - item.start > 0)
                        {
                            item.textGroup = textGroup.GetRange(item.start, item.end - item.start + 1);
                            textGroup.RemoveRange(item.start, item.end - item.start + 1);
                            vgItems.Add(item);

                            item = new SortVGItem();
                        }

                        item.x = textGroup[ii].rects[0];
                        item.start = item.end = ii;
                    }
                    else
                    {
                        item.start = ii;
                    }
                }
                else
                {
                    if (item.end - item.start > 0)
                    {
                        item.textGroup = textGroup.GetRange(item.start, item.end - item.start + 1);
                        textGroup.RemoveRange(item.start, item.end - item.start + 1);
                        vgItems.Add(item);

                        item = new SortVGItem();
                        item.start = item.end = -1;
                    }
                }
            }

            // The run still open when the scan reaches the top is cut out the same way.
            if (item.end - item.start > 0)
            {
                item.textGroup = textGroup.GetRange(item.start, item.end - item.start + 1);
                textGroup.RemoveRange(item.start, item.end - item.start + 1);
                vgItems.Add(item);
            }


            // Columns are sorted by x descending, so the rightmost comes first, and are appended
            // after all remaining groups.
            vgItems.Sort(CompareVGItem);

            foreach (SortVGItem vgItem in vgItems)
            {
                textGroup.AddRange(vgItem.textGroup);
            }

            return textGroup;
        }

        /// <summary>
        /// Sorts larger x first: for x = 300 and x = 120 this returns -180, which puts the 300
        /// column ahead.
        /// </summary>
        private static int CompareVGItem(SortVGItem item1, SortVGItem item2)
        {
            return item2.x - item1.x;
        }


        private struct SortHGItem
        {
            public int x;
            public List<TextGroup> textGroup;
        }

        private List<TextGroup> SortHolizontalGroup(List<TextGroup> textGroup)
        {
            List<SortHGItem> hgItems = new List<SortHGItem>();
            for (int ii = 0; ii < textGroup.Count; ii++)
            {
                // Groups of two or more characters whose box is at least as wide as tall count as
                // horizontal; single characters are left to the vertical step.
                if (textGroup[ii].rects.Length > 4 && textGroup[ii].minmax[2] >= textGroup[ii].minmax[3])
                {
                    SortHGItem item;
                    item.x = textGroup[ii].minmax[0];
                    item.textGroup = new List<TextGroup>();

                    int ii_bak = ii;
                    // Moves every later horizontal group with the same left x into one bucket and
                    // removes it from the list; ii-- keeps the scan on the element that slid into
                    // the freed slot.
                    for (; ii < textGroup.Count; ii++)
                    {
                        if (textGroup[ii].rects.Length > 4 && textGroup[ii].minmax[2] >= textGroup[ii].minmax[3] && item.x == textGroup[ii].minmax[0])
                        {
                            item.textGroup.Add(textGroup[ii]);
                            textGroup.RemoveAt(ii);


                            ii--;
                        }
                    }
                    hgItems.Add(item);
                    // Resets ii so that the loop increment returns to ii_bak, which now holds the
                    // first group not taken into a bucket.
                    ii = ii_bak - 1;
                }
            }

            // Buckets are appended in order of first appearance, each sorted top to bottom by y,
            // so lines that share a left margin read downward.
            foreach (SortHGItem item in hgItems)
            {
                item.textGroup.Sort(CompareHGItem);

                textGroup.AddRange(item.textGroup);
            }

            for (int ii = 0; ii < textGroup.Count; ii++)
            {
                if (textGroup[ii].rects.Length > 4 && textGroup[ii].minmax[2] >= textGroup[ii].minmax[3])
                {
                    // Starting at ii + 2 leaves the immediate neighbour out of this merge pass;
                    // only groups further on with exactly the same top y are considered.
                    for (int jj = ii + 2; jj < textGroup.Count; jj++)
                    {
                        if (textGroup[jj].rects.Length > 4 && textGroup[jj].minmax[2] >= textGroup[jj].minmax[3] && textGroup[ii].minmax[1] == textGroup[jj].minmax[1])
                        {
                            if (textGroup[ii].minmax[0] < textGroup[jj].minmax[0])
                            {
                                // Merges when the gap from the left group's right edge to the
                                // right group's x is under 6/5 of the left group's first character
                                // height, using integer division. A height of 10 gives a limit of
                                // 12, so a group ending at 150 joins one starting at 160 (a gap of
                                // 10).
                                if (textGroup[jj].minmax[0] - (textGroup[ii].minmax[0] + textGroup[ii].minmax[2]) < textGroup[ii].rects[3] * 6 / 5)
                                {
                                    TextGroup margeTg = MargeTextGroup(textGroup[ii], textGroup[jj]);

                                    // Removing jj before ii keeps jj's index valid because jj is
                                    // greater; the merged group takes ii's place, and jj--
                                    // rechecks the group that slid into jj.
                                    textGroup.RemoveAt(jj);
                                    textGroup.RemoveAt(ii);
                                    textGroup.Insert(ii, margeTg);
                                    jj--;
                                }
                            }
                            else
                            {
                                if (textGroup[ii].minmax[0] - (textGroup[jj].minmax[0] + textGroup[jj].minmax[2]) < textGroup[jj].rects[3] * 6 / 5)
                                {
                                    TextGroup margeTg = MargeTextGroup(textGroup[jj], textGroup[ii]);

                                    textGroup.RemoveAt(jj);
                                    textGroup.RemoveAt(ii);
                                    textGroup.Insert(ii, margeTg);
                                    jj--;
                                }
                            }
                        }
                    }
                }
            }

            for (int ii = 0; ii < textGroup.Count; ii++)
            {
                if (textGroup[ii].rects.Length > 4 && textGroup[ii].minmax[2] >= textGroup[ii].minmax[3])
                {
                    for (int jj = ii + 2; jj < textGroup.Count; jj++)
                    {
                        // Lines count as neighbours when their tops differ by at most 19/10 of
                        // ii's first character height (19 for a height of 10) and each one's left
                        // edge falls inside the other's horizontal span.
                        if (textGroup[jj].rects.Length > 4 && textGroup[jj].minmax[2] >= textGroup[jj].minmax[3] && Math.Abs(textGroup[ii].minmax[1] - textGroup[jj].minmax[1]) <= textGroup[ii].rects[3] * 19 / 10)
                        {
                            if ((textGroup[ii].minmax[0] <= textGroup[jj].minmax[0] && textGroup[jj].minmax[0] < textGroup[ii].minmax[0] + textGroup[ii].minmax[2]) || (textGroup[jj].minmax[0] <= textGroup[ii].minmax[0] && textGroup[ii].minmax[0] < textGroup[jj].minmax[0] + textGroup[jj].minmax[2]))
                            {
                                if (textGroup[ii].minmax[1] < textGroup[jj].minmax[1])
                                {
                                    // A lower line is inserted just after ii and a higher one just
                                    // before it; the original copy, moved one place along by the
                                    // insertion, is then removed at jj + 1.
                                    textGroup.Insert(ii + 1, textGroup[jj]);
                                }
                                else
                                {
                                    textGroup.Insert(ii, textGroup[jj]);
                                }



                                if (ii < jj)
                                {
                                    textGroup.RemoveAt(jj + 1);
                                }
                                else
                                {
                                    textGroup.RemoveAt(jj);
                                    ii--;
                                }
                            }
                        }
                    }
                }
            }

            return textGroup;
        }

        /// <summary>
        /// Puts the left group's text and boxes before the right group's and recomputes the
        /// bounding box, which keeps four shorts per character.
        /// </summary>
        private TextGroup MargeTextGroup(TextGroup left, TextGroup right)
        {
            TextGroup ret = new TextGroup();
            ret.rects = new short[left.rects.Length + right.rects.Length];
            int ii = 0;
            foreach (short val in left.rects)
            {
                ret.rects[ii++] = val;
            }
            foreach (short val in right.rects)
            {
                ret.rects[ii++] = val;
            }

            ret.text = left.text + right.text;

            SetMinmax(ref ret);

            return ret;
        }

        private static int CompareHGItem(TextGroup item1, TextGroup item2)
        {
            return item1.minmax[1] - item2.minmax[1];
        }

        private List<TextGroup> Delete1Space(List<TextGroup> textGroup)
        {
            for (int ii = 0; ii < textGroup.Count; ii++)
            {
                // A two-character group that starts with a space becomes a one-character group of
                // its second character, whose single box serves as both rects and minmax.
                if (textGroup[ii].text.Length == 2 && textGroup[ii].text[0] == ' ')
                {
                    TextGroup left;
                    left.text = textGroup[ii].text.Substring(1);
                    left.minmax = new short[4];
                    for (int ij = 0; ij < 4; ij++)
                    {
                        left.minmax[ij] = textGroup[ii].rects[ij + 4];
                    }
                    left.rects = left.minmax;

                    textGroup.Insert(ii, left);
                    textGroup.RemoveAt(ii + 1);
                }
            }

            return textGroup;
        }

        private List<TextGroup> ReArrangeTextGroup(List<TextGroup> textGroup)
        {
            for (int textInd = 0; textInd < textGroup.Count; textInd++)
            {
                int nextInd = 0;
                // When the nearest group above or below (per GetNextNearest) is not already next,
                // it is moved. It goes right after textInd if its top is lower, otherwise to index
                // textInd - 1, or to the front when textInd is 0.
                if ((nextInd = GetNextNearest(textGroup, textInd)) > textInd + 1)
                {
                    if (textGroup[textInd].minmax[1] < textGroup[nextInd].minmax[1])
                    {
                        MoveText(nextInd, textInd + 1, textGroup);
                    }
                    else
                    {
                        MoveText(nextInd, textInd - 1, textGroup);
                    }
                }
            }

            return textGroup;
        }

        private List<TextGroup> DivideBy2Space(List<TextGroup> textGroup)
        {
            for (int ii = 0; ii < textGroup.Count; ii++)
            {
                // Only groups at least as wide as tall are split. The right part is appended to
                // the end of the list, so the loop examines it later and a line with several wide
                // gaps splits repeatedly.
                if (textGroup[ii].minmax[2] >= textGroup[ii].minmax[3])
                {
                    int left;
                    int right;
                    int leftX;
                    int rightX;

                    Get2Space(textGroup[ii], out left, out right, out leftX, out rightX);

                    // Get2Space leaves left and right both 0 when it finds no gap, so left < right
                    // means a split point exists.
                    if (left < right)
                    {
                        TextGroup tgLeft;
                        TextGroup tgRight;

                        DivideBy2Space(textGroup[ii], left, right, out tgLeft, out tgRight);

                        textGroup[ii] = tgLeft;
                        textGroup.Add(tgRight);
                    }
                }
            }

            return textGroup;
        }

        private void DivideBy2Space(TextGroup target, int left, int right, out TextGroup tgLeft, out TextGroup tgRight)
        {
            // The left part is characters 0..left and the right part starts at right; the spaces
            // in between are dropped along with their boxes.
            tgLeft.text = target.text.Substring(0, left + 1);
            tgRight.text = target.text.Substring(right);

            tgLeft.rects = new short[tgLeft.text.Length * 4];
            for (int ii = 0; ii < tgLeft.rects.Length; ii++)
            {
                tgLeft.rects[ii] = target.rects[ii];
            }
            tgRight.rects = new short[tgRight.text.Length * 4];
            for (int ii = 0; ii < tgRight.rects.Length; ii++)
            {
                tgRight.rects[ii] = target.rects[right * 4 + ii];
            }

            tgLeft.minmax = null; tgRight.minmax = null;
            SetMinmax(ref tgLeft);
            SetMinmax(ref tgRight);
        }

        private void Get2Space(TextGroup tg, out int left, out int right, out int leftX, out int rightX)
        {
            left = 0;
            // Scans the second through the second-to-last character and skips tabs and spaces;
            // left holds the box offset of the last non-space character seen, starting with the
            // first character.
            for (int ii = 4; ii < tg.rects.Length - 4; ii += 4)
            {
                if (tg.text[ii / 4] != '\t' && tg.text[ii / 4] != ' ' && tg.text[ii / 4] != '\u3000')
                {
                    // A gap wider than 6/5 of the previous character's height ends the scan. With
                    // a height of 10 the limit is 12, so a character at x = 63 after one ending at
                    // 50 (a gap of 13) splits there; left and right are returned as character
                    // indices.
                    if (tg.rects[ii] - (tg.rects[left] + tg.rects[left + 2]) > tg.rects[left + 3] * 6 / 5)
                    {
                        leftX = tg.rects[left] + tg.rects[left + 2];
                        rightX = tg.rects[ii];
                        left = left / 4;
                        right = ii / 4;
                        return;
                    }
                    left = ii;
                }
            }

            left = right = leftX = rightX = 0;
        }

        private int GetNextNearest(List<TextGroup> textGroup, int target)
        {
            // With no later group this returns 0, which ReArrangeTextGroup never treats as a move
            // because it is not above textInd + 1.
            if (target + 1 >= textGroup.Count)
            {
                return 0;
            }

            int nextInd = target + 1;
            // The adjacent group is the default answer even when it is far away. A later group
            // replaces it only if its distance is not negative, is smaller than the best so far,
            // and is smaller than the target's shorter side.
            int minDistance = CalcDistance(textGroup, target, nextInd);
            if (minDistance < 0)
            {
                minDistance = int.MaxValue;
            }
            int minSize = textGroup[target].minmax[2];
            if (minSize > textGroup[target].minmax[3])
            {
                minSize = textGroup[target].minmax[3];
            }

            for (int ii = target + 1; ii < textGroup.Count; ii++)
            {
                int testDistance = CalcDistance(textGroup, target, ii);
                if (testDistance >= 0 && testDistance < minDistance && testDistance < minSize)
                {
                    minDistance = testDistance;
                    nextInd = ii;
                }
            }

            return nextInd;
        }

        private int CalcDistance(List<TextGroup> textGroup, int target1, int target2)
        {
            TextGroup tg1 = textGroup[target1];
            TextGroup tg2 = textGroup[target2];
            int distance = 0;
            // Returns -1 unless the x ranges overlap (edges included). Otherwise it returns the
            // vertical gap between the boxes, or 0 when they overlap; a box spanning y 10 to 22
            // and one starting at y 30 are 8 apart.
            if ((tg1.minmax[0] <= tg2.minmax[0] && tg2.minmax[0] <= tg1.minmax[0] + tg1.minmax[2]) || (tg2.minmax[0] <= tg1.minmax[0] && tg1.minmax[0] <= tg2.minmax[0] + tg2.minmax[2]))
            {
                if (tg1.minmax[1] <= tg2.minmax[1])
                {
                    distance = tg2.minmax[1] - (tg1.minmax[1] + tg1.minmax[3]);
                }
                else
                {
                    distance = tg1.minmax[1] - (tg2.minmax[1] + tg2.minmax[3]);
                }
                if (distance < 0)
                {
                    distance = 0;
                }

                return distance;
            }

            return -1;
        }

        private void MoveText(int fromInd, int toInd, List<TextGroup> textGroup)
        {
            TextGroup tg = textGroup[fromInd];
            // An index of -1 means the front of the list. Because inserting comes before removing,
            // the original sits one place further along when it lies after the insertion point,
            // which is why fromInd + 1 is removed.
            if (toInd == -1)
            {
                textGroup.Insert(0, tg);
                textGroup.RemoveAt(fromInd + 1);
            }
            else if (fromInd < toInd)
            {
                textGroup.Insert(toInd, tg);
                textGroup.RemoveAt(fromInd);
            }
            else
            {
                textGroup.Insert(toInd, tg);
                textGroup.RemoveAt(fromInd + 1);
            }
        }

        private void CallNextProcess(int pageNo)
        {
            Process process = new Process();
            process.StartInfo.FileName = Environment.GetCommandLineArgs()[0];
            // Passes the first three arguments quoted, plus the start page, so the child sees five
            // entries and runs MainFunc; WaitForExit makes the driver read .exitCode only after
            // the child has written it.
            process.StartInfo.Arguments = "\"" + Environment.GetCommandLineArgs()[1] + "\" \"" + Environment.GetCommandLineArgs()[2] + "\" \"" + Environment.GetCommandLineArgs()[3] + "\" " + pageNo;
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            process.WaitForExit();
        }

        private void SetRects(int pageNo, Rectangle pageArea, Rectangle viewArea, double left, double top, double right, double bottom, ref short x, ref short y, ref short w, ref short h)
        {
            // Any failure leaves the four values unchanged, normally 0, so the character keeps a
            // width of 0 and MainFunc may search for it again later.
            try
            {
                if (cacheDoc == null || axPDFEditorDocumentView1.Document != cacheDoc || cacheDocPageNum != pageNo)
                {
                    cacheDoc = axPDFEditorDocumentView1.Document;
                    cacheDocPageNum = pageNo;
                    cacheDocPage = (PDFEditorDocPage)axPDFEditorDocumentView1.Document.Pages[pageNo];
                }

                // CreateTextAreaFunc turns the search bounds into a rectangle, whose fields are
                // then cast to short, keeping only the low 16 bits of values outside the short
                // range.
                Rectangle re = JawsPDFEditorAccessControl.CreateTextAreaFunc(cacheDocPage, pageNo, pageArea, viewArea, left, top, right, bottom);

                x = (short)re.X;
                y = (short)re.Y;
                w = (short)re.Width;
                h = (short)re.Height;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sequential layout mirrors the native MEMORYSTATUS structure of eight 32-bit fields that
        /// GlobalMemoryStatus fills.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MEMORYSTATUS
        { 
            public uint dwLength; 
            public uint dwMemoryLoad; 
            public uint dwTotalPhys; 
            public uint dwAvailPhys; 
            public uint dwTotalPageFile; 
            public uint dwAvailPageFile; 
            public uint dwTotalVirtual; 
            public uint dwAvailVirtual; 
        } 

        [DllImport("kernel32.dll")]
        public unsafe static extern int GlobalMemoryStatus(MEMORYSTATUS* Buffer);

        /// <summary>
        /// Returns dwTotalPhys, the total physical memory in bytes, which MainFunc uses to choose
        /// RIPMemory.
        /// </summary>
        private unsafe uint GetMemory()
        {
            MEMORYSTATUS m;
            GlobalMemoryStatus(&m);

            return m.dwTotalPhys;
        }
    }
}
