/*
 * Checks the text and format helpers by feeding literal input and comparing exact output, so each
 * expected value records a rule of the helper. The areas covered are CSV cells and quoting, colour
 * strings, RTF rewriting, XML and binary serialization, the Duration type, sentence and word
 * navigation, spacing resources, field tags, speech button mappings and their legacy files,
 * dashboard tables, column types with number parsing, and localized display names. Calls that
 * might never return on malformed input run on a task with a ten-second wait, so a hang fails the
 * test instead of stalling the run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using Fennorio.CommonComponents.CommonDomain;
using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
using Fennorio.CommonComponents.CommonDomain.Helpers;
using Fennorio.CommonComponents.CommonDomain.Interfaces;
using Fennorio.CommonComponents.CommonDomain.Quickforms;
using Fennorio.CommonComponents.CommonDomain.Types;
using Moq;
using Xunit;
using Button = Fennorio.CommonComponents.CommonDomain.BusinessObjects.UserSpeechMapping.Button;

namespace Fennorio.CommonComponents.Tests
{
    /// <summary>Part 003's text and format helpers (jobs D1, D3 to D6, D11 to D13, D33 to D37).</summary>
    public class TextHelpersTests
    {
        /// <summary>
        /// Reads cells until the text is used up. The cap of 20 stops a reader that fails to
        /// consume input, and shows up as an over-long list instead of an endless loop.
        /// </summary>
        private static List<string> ReadCells(string text)
        {
            List<string> cells = new List<string>();
            while (text.Length > 0 && cells.Count < 20)
            {
                cells.Add(CSVHelper.GetNextCellContents(ref text));
            }
            return cells;
        }

        [Fact]
        public void D1_CsvReaderTakesOneCellAtATimeAndWriterQuotes()
        {
            string remaining = "a,b,c";
            // The reader returns one cell and rewrites the ref string to what follows that cell's
            // comma.
            Assert.Equal("a", CSVHelper.GetNextCellContents(ref remaining));
            Assert.Equal("b,c", remaining);
            // A quoted cell keeps its comma, and doubled quotes inside become single ones:
            // "x,""y""" reads as x,"y".
            Assert.Equal(new[] { "x,\"y\"", "z" }, ReadCells("\"x,\"\"y\"\"\",z"));
            // Unclosed quotes: a,"abc,def yields abc,def as the last cell, and a lone quote yields
            // one null cell. Both run on a task in case the reader never finds the closing quote.
            System.Threading.Tasks.Task<List<string>[]> unclosed = System.Threading.Tasks.Task.Run(() => new[] { ReadCells("a,\"abc,def"), ReadCells("\"") });
            Assert.True(unclosed.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(new[] { "a", "abc,def" }, unclosed.Result[0]);
            Assert.Equal(new string[] { null }, unclosed.Result[1]);
            // With true the value is wrapped as ="123". With false it gets a leading comma and its
            // inner quote is doubled.
            Assert.Equal("=\"123\"", CSVHelper.FormatForCSV("123", true));
            Assert.Equal(",\"a\"\"b\"", CSVHelper.FormatForCSV("a\"b", false));
        }

        [Fact]
        public void CsvCellsAtTheEndOfTheTextAndOfALine()
        {
            Assert.Equal(new[] { "a", "b", "abc" }, ReadCells("a,b,abc"));
            Assert.Equal(new[] { "a", "b", "c" }, ReadCells("a,b,c"));
            Assert.Equal(new[] { "a", "q" }, ReadCells("a,\"q\""));
            // A line break ends a cell just as a comma does, and an empty cell between two commas
            // reads as null, not as an empty string.
            Assert.Equal(new[] { "a", "b", "c", null, "d" }, ReadCells("a,\"b\"" + Environment.NewLine + "c,,d"));
            Assert.Equal(new[] { "a", "b", "c" }, ReadCells("a,b" + Environment.NewLine + "c"));
        }

        [Fact]
        public void D3_ColoursByNameOrArgb()
        {
            // Known colours are written by name and others by their signed ToArgb value. Alpha 255
            // with 1, 2, 3 is 0xFF010203, which as an int is -16711165. Parsing accepts either
            // form.
            Assert.Equal("Red", ColorHelper.ToString(Color.Red));
            Assert.Equal("-16711165", ColorHelper.ToString(Color.FromArgb(255, 1, 2, 3)));
            Assert.Equal(Color.FromArgb(255, 1, 1, 2).ToArgb(), ColorHelper.ToColor("-16711422").ToArgb());
            Assert.Equal(Color.Red, ColorHelper.ToColor("Red"));
        }

        [Fact]
        public void D4_RtfControlsBecomeBookmarksAndTrailingNewLineGoes()
        {
            // The control, everything after it up to sspicalign0, and the space after that are
            // replaced by an empty bookmark pair named with the leading zeros dropped (0012
            // becomes 12).
            string rtf = @"{\rtf1 x \sscharaux0012 blah sspicalign0 y}";
            RichTextHelper.ReplaceTEImageControlsWithBookmarks(ref rtf);
            Assert.Equal(@"{\rtf1 x {\*\bkmkstart sscharaux12}{\*\bkmkend sscharaux12}y}", rtf);
            rtf = @"{\rtf1 x \sscharaux12 y sspicalign0 z \sscharaux0013 w sspicalign0 v}";
            // A control with a two-digit index is left as it is, while the four-digit one later in
            // the string is still converted. The timeout covers a scan that could stall on the
            // short one.
            System.Threading.Tasks.Task shortIndex = System.Threading.Tasks.Task.Run(() => RichTextHelper.ReplaceTEImageControlsWithBookmarks(ref rtf));
            Assert.True(shortIndex.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(@"{\rtf1 x \sscharaux12 y sspicalign0 z {\*\bkmkstart sscharaux13}{\*\bkmkend sscharaux13}v}", rtf);

            rtf = "{\\rtf1 abc\r\n\r\n}";
            // Line breaks after the given final text are removed, leaving the closing brace right
            // after it.
            RichTextHelper.RemoveExtraNewLines(ref rtf, "abc");
            Assert.Equal(@"{\rtf1 abc}", rtf);
        }

        [Fact]
        public void D5_SerializationRoundTrips()
        {
            byte[] xml = new SRMetricsSettings { WordsPerLine = 7 }.SerializeToByteArray();
            Assert.Equal(7, xml.Deserialize<SRMetricsSettings>().WordsPerLine);
            SectionTableBag table = new SectionTableBag { Description = "Vitals", IsAvailableForResearch = true }.SerializeToByteArray().Deserialize<SectionTableBag>();
            Assert.Equal("Vitals", table.Description);
            // The flag was set to true yet comes back false, so this property does not survive the
            // XML round trip.
            Assert.False(table.IsAvailableForResearch);

            byte[] binary = SerializationHelper.ObjectToByteArray(new List<string> { "a" });
            Assert.Equal("a", SerializationHelper.ByteArrayToObject<List<string>>(binary).Single());
            // Bytes that are not a serialized object give null rather than an exception.
            Assert.Null(SerializationHelper.ByteArrayToObject<List<string>>(new byte[] { 1, 2 }));

            using (Bitmap bitmap = new Bitmap(3, 2))
            {
                bitmap.SetPixel(1, 1, Color.Blue);
                Image image = SerializationHelper.ByteArrayToBitmap(SerializationHelper.BitmapToArray(bitmap));
                Assert.Equal(new Size(3, 2), image.Size);
                // The image round trip keeps both the size and the pixel colour.
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)image).GetPixel(1, 1).ToArgb());
            }
        }

        [Fact]
        public void D6_DurationFormatsDaysHoursMinutesAndConverts()
        {
            Duration duration = new Duration(new TimeSpan(1, 2, 30, 45));
            // 1 day 2:30:45 prints as days, hours and minutes separated by spaces, and the 45
            // seconds are dropped. A custom format receives the three values as {0}, {1} and {2},
            // and a zero duration prints as empty.
            Assert.Equal("1 2 30", duration.ToString());
            Assert.Equal("1d 2h 30m", duration.ToString("{0}d {1}h {2}m"));
            Assert.Equal(string.Empty, new Duration(TimeSpan.Zero).ToString());
            Assert.True(duration.CompareTo(new Duration(TimeSpan.FromDays(2))) < 0);
            Assert.Equal(new Duration(new TimeSpan(1, 2, 30, 45)), duration);

            // Numeric conversions use ticks: 1 ms is 10,000 ticks.
            Assert.Equal(duration.DurationTimeSpan.Ticks, Convert.ToInt64(duration));
            Assert.Equal(10000, Convert.ToInt32(new Duration(TimeSpan.FromMilliseconds(1))));
            Assert.Equal((double)duration.DurationTimeSpan.Ticks, Convert.ToDouble(duration));
            Assert.Equal(duration, Convert.ChangeType(duration, typeof(Duration)));
            Assert.Equal(duration.DurationTimeSpan, Convert.ChangeType(duration, typeof(TimeSpan)));
        }

        [Fact]
        public void D11_WordsSentencesParagraphsAndCase()
        {
            TextNavigationHelper helper = new TextNavigationHelper();
            string text = "Dr. Smith saw 3.5 cm. It was fine! Next one.";

            // Offsets in the sample: the first sentence ends at the period at 20, and the next
            // starts at 22 after the space. The abbreviation at 2 and the decimal point at 15 do
            // not end sentences.
            Assert.Equal(20, helper.GetEndOfSentence(text, 0));
            Assert.Equal(22, helper.GetStartOfSentence(text, 25));
            // From offset 30, inside the second sentence, the previous sentence spans 0 to 22. Its
            // end here is the next sentence's start, not the period at 20.
            helper.GetPreviousSentence(text, 30, out int? start, out int? end);
            Assert.Equal(0, start);
            Assert.Equal(22, end);
            // An ellipsis ends a sentence, so the next one starts at 8.
            helper.GetNextSentence("Okay... Next one.", 1, out start, out end);
            Assert.Equal(8, start);
            // Offset 16 falls inside 3.5, which counts as one word because of its decimal point.
            helper.GetCurrentWord(text, 16, out start, out end);
            Assert.Equal("3.5", text.Substring(start.Value, end.Value - start.Value));
            // Keys are start offsets. The comma is its own entry, while abbreviation and final
            // periods stay with their words.
            Assert.Equal(new Dictionary<int, string> { { 0, "Hi" }, { 2, "," }, { 4, "Dr." }, { 8, "Who." } }, helper.GetSplitWords("Hi, Dr. Who."));
            // Offset 8 falls in world, which starts at 7 after the comma and space.
            Assert.Equal("world", TextNavigationHelper.GetWordAt(8, "hello, world", out int wordStart));
            Assert.Equal(7, wordStart);

            string paragraphs = "First para line.\r\n\r\nSecond para here.\r\n\r\nThird.";
            // The first paragraph's text is 16 characters long and its break runs from 16 to 19,
            // so the second paragraph starts at 20 and the first ends at 16.
            Assert.Equal(20, helper.GetStartOfParagraph(paragraphs, 25, "\r\n"));
            Assert.Equal(16, helper.GetEndOfParagraph(paragraphs, 0, false, "\r\n"));

            Mock<ITextEditor> editor = new Mock<ITextEditor>();
            editor.Setup(e => e.Text).Returns("the QUICK fox");
            // Offsets 4 to 13 cover QUICK fox. Each word gets an upper-case first letter and
            // lower-case rest, and the editor receives one Replace of that range.
            helper.ChangeTextCase(editor.Object, 4, 13, WordCaseEnum.CamelCase);
            editor.Verify(e => e.Replace(4, 13, "Quick Fox", true));
        }

        [Fact]
        public void D12_SpacingRulesComeFromTheResources()
        {
            Dictionary<SpaceCharacterGroup, List<string>> spacing = TextNavigationHelper.GetSpaceCharacters("Medical_fr-CA_Radiology");

            // The culture is the middle part of the underscore-separated name. The spacing groups
            // for that culture come from resources.
            Assert.Equal("fr-CA", TextNavigationHelper.GetCurrentCulture("Medical_fr-CA_Radiology"));
            Assert.Contains("(", spacing[SpaceCharacterGroup.LeftSpacedCharacters]);
            Assert.Contains(",", spacing[SpaceCharacterGroup.RightSpacedCharacters]);
            Assert.Contains("\n", spacing[SpaceCharacterGroup.NonSpacedCharacters]);
        }

        [Fact]
        public void D13_FieldTagSyntax()
        {
            // Tag layout: <! field name § {class:property:author} !>.
            FieldData field = FieldHelper.GetFieldData("<!FL§{C:CDATE:CD1}!>");
            Assert.Equal(new[] { "FL", "C", "CDATE", "CD1" }, new[] { field.FieldName, field.ClassType, field.PropertyName, field.AuthorType });
            // The display name is upper-cased in the tag.
            Assert.Equal("<!LAST NAME§{S:LastName}!>", FieldHelper.ConvertToMetatag("Last name", "{S:LastName}"));

            string tag = "<![U:]NAME§{S:LastName}!>";
            // The [U:] prefix is removed from the ref tag and returned as the format.
            Assert.Equal(FieldHelper.FieldFormat.UpperCase, FieldHelper.ExtractFormatFromTag(ref tag));
            Assert.Equal("<!NAME§{S:LastName}!>", tag);
            // Title case lowers each word after its first letter and collapses the double space to
            // one.
            Assert.Equal("Mcdonald Jr", FieldHelper.FormatValue("mcDONALD  jr", FieldHelper.FieldFormat.TitleCase));

            // The part before a comma is the last name. Without a comma, the last word is.
            FieldHelper.SplitPersonNames("Smith, John A", out string first, out string last);
            Assert.Equal(new[] { "John A", "Smith" }, new[] { first, last });
            FieldHelper.SplitPersonNames("John A Smith", out first, out last);
            Assert.Equal(new[] { "John A", "Smith" }, new[] { first, last });

            Assert.Equal("{T:Vitals(1,7,False,False)}", FieldHelper.ConvertTableItem("Vitals", (SectionBag.TableRenderingStyles)1, 7, false, false));
            // Two years and three months back prints as years first.
            Assert.StartsWith("2 y", FieldHelper.ToAgeString(DateTime.Today.AddYears(-2).AddMonths(-3)));
        }

        [Fact]
        public void D33_ButtonMappingsAndHotkeys()
        {
            UserSpeechMapping mapping = new UserSpeechMapping();
            // Hotkeys become key codes: Control is ^, Alt is %, named keys go in braces. Keys
            // joined with plus put the rest in parentheses after the first modifier, while keys
            // joined with commas are simply concatenated.
            mapping.SetCommand(Button.F1, false, false, "Hotkey", "Control+Shift+S");
            Assert.Equal("^(+s)", mapping.GetContentHotkey(Button.F1, false));
            mapping.SetCommand(Button.F2, false, false, "Hotkey", "Control,Alt,Delete");
            Assert.Equal("^%{DELETE}", mapping.GetContentHotkey(Button.F2, false));
            Assert.Equal("Hotkey", mapping.GetCommand(Button.F1, false, false, out string hotkeys));
            Assert.Equal("Control+Shift+S", hotkeys);
            mapping = new UserSpeechMapping();
            mapping.SetCommand(Button.Play, false, false, "Record", "");
            mapping.SetCommand(Button.Stop, true, false, "Rewind", "");
            mapping.SetCommand(Button.Record, true, true, "FForward", "");
            // Commands bound under the different flag combinations are all listed.
            Assert.Equal(new List<UserSpeechMapping.Command> { UserSpeechMapping.Command.Record, UserSpeechMapping.Command.Rewind, UserSpeechMapping.Command.FForward }, mapping.GetAllMappedCommands());

            // XML with one command binding per button and ToggleModeRecordOn on the bindings
            // element.
            mapping = new UserSpeechMapping("u1", 1, 2, string.Empty,
                "<ConfigRoot><CmdBindings ToggleModeRecordOn=\"True\"><Binding Button=\"Play\" Command=\"Submit\"/><Binding Button=\"F3\" Command=\"Complete\"/></CmdBindings><ShiftBindings/></ConfigRoot>");
            mapping.Deserialize(false);
            Assert.Equal("Play", mapping.GetContentCommand(Button.Play));
            // ToggleModeRecordOn="True" sets UseToggleRecord.
            Assert.True(mapping.UseToggleRecord);
            // A button bound to a command has no hotkey and gives an empty string.
            Assert.Equal(string.Empty, mapping.GetContentHotkey(Button.F3, false));
            Assert.Contains(UserSpeechMapping.Command.Complete, mapping.GetAllMappedCommands());
            // Null config data still allows SetCommand and reading it back without a prior
            // Deserialize.
            UserSpeechMapping notLoaded = new UserSpeechMapping("u1", 1, 2, string.Empty, null);
            notLoaded.SetCommand(Button.F4, false, false, "Complete", "");
            Assert.Equal("Complete", notLoaded.GetContentCommand(Button.F4));
            notLoaded.Clear();

            mapping.Serialize();
            UserSpeechMapping copy = new UserSpeechMapping("u1", 1, 2, mapping.CustomData, mapping.CustomData);
            copy.Deserialize(false);
            copy.Serialize();
            Assert.Null(copy.CustomData);
        }

        [Fact]
        public void D34_LegacyConfigurationFromTheRootAndUserFolders()
        {
            string root = Path.Combine(Path.GetTempPath(), "legacy" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "u123"));
            // A rowset row pairing a button with an event number. The test expects event 20 to
            // load as Complete.
            string row = "<xml xmlns:rs=\"urn:schemas-microsoft-com:rowset\"><rs:data><row cButton=\"{0}\" nEvent=\"20\"/></rs:data></xml>";
            File.WriteAllText(Path.Combine(root, "SPMLFH5260.xml"), string.Format(row, "F2"));
            File.WriteAllText(Path.Combine(root, "u123", "SPMLFH5260_Au123.xml"), string.Format(row, "F1"));

            List<UserSpeechMapping.LegacyConfiguration> configurations = UserSpeechMapping.GetLegacyConfiguration(root);
            // The folder is removed once the files are read. What follows works only on the
            // returned configuration data.
            Directory.Delete(root, true);

            // The root file gives an entry with an empty user id, and the file in the user folder,
            // named with _A plus the id, gives that user's entry.
            Assert.Equal(new[] { string.Empty, "u123" }, configurations.Select(c => c.UserId));
            UserSpeechMapping user = new UserSpeechMapping("u123", 0, 0, string.Empty, configurations[1].ConfigData);
            user.Deserialize(false);
            Assert.Equal("Complete", user.GetContentCommand(Button.F1));
            Assert.Contains("F2", configurations[0].ConfigData);
        }

        [Fact]
        public void D35_SectionDashboardTablesRoundTrip()
        {
            SectionBag section = new SectionBag { SectionDashboardTables = new List<SectionBag.DashboardTableBag> { new SectionBag.DashboardTableBag { ID = 1, SectionTableName = "Vitals" } } };
            section.SerializeSectionDashboardTables();
            section.SectionDashboardTables = null;
            // Serialize and deserialize go through the section, so the list set to null comes back
            // from the stored form.
            section.DeserializeSectionDashboardTables();
            Assert.Equal("Vitals", section.SectionDashboardTables.Single().SectionTableName);

            section.SectionMetadata = "<not xml";
            // Metadata that is not XML yields an empty list rather than null or an exception.
            section.DeserializeSectionDashboardTables();
            Assert.Empty(section.SectionDashboardTables);
        }

        [Fact]
        public void D36_ColumnTypesAndNumbers()
        {
            Assert.Equal(SqlDbType.Float, SectionColumnType.Formula.GetSqlType());
            Assert.Equal(SqlDbType.Bit, SectionColumnType.Boolean.GetSqlType());
            Assert.True(SectionColumnType.Number.IsNumeric());
            // Under the current culture, a comma followed by a decimal point is a thousands
            // separator, and a lone comma before one digit is a decimal separator.
            Assert.Equal(1234.5, "1,234.5".ToNumeric());
            Assert.Equal(3.5, "3,5".ToNumeric());
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // 1,234 is ambiguous, so the UI culture is pinned to en-US, where the comma groups
            // thousands.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            Assert.Equal(1234, "1,234".ToNumeric());
            System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
            Assert.False("abc".TryToNumeric(out _));
        }

        [Fact]
        public void D37_DashboardDetailAndLocalizedNames()
        {
            // Localized yes and no words map to True and False even with trailing space. Anything
            // else is passed through unchanged.
            Assert.Equal("True", new DashboardDetail { Value = "oui " }.ColumnValue);
            Assert.Equal("False", new DashboardDetail { Value = "Nein" }.ColumnValue);
            Assert.Equal("maybe", new DashboardDetail { Value = "maybe" }.ColumnValue);
            Assert.Equal("Dashboard detail", new DashboardDetail().ToString());

            // The display name and description of Column come from the type's property metadata.
            System.ComponentModel.PropertyDescriptor column = System.ComponentModel.TypeDescriptor.GetProperties(typeof(DashboardDetail))["Column"];
            Assert.Equal("Column", column.DisplayName);
            Assert.False(string.IsNullOrEmpty(column.Description));

            // The converter maps an enum value to its localized text and parses that text back to
            // the same value.
            LocalizableEnumConverter<Grammars> converter = new LocalizableEnumConverter<Grammars>();
            Assert.Equal("Blood pressure", converter.ConvertTo(null, null, Grammars.BloodPressure, typeof(string)));
            Assert.Equal(Grammars.BloodPressure, converter.ConvertFrom(null, null, "Blood pressure"));
        }
    }
}
