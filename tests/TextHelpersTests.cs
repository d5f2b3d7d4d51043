using System.Collections.Generic;
using System.Globalization;
using Fennorio.CommonComponents.CommonDomain;
using Fennorio.CommonComponents.CommonDomain.Helpers;
using Xunit;

namespace Fennorio.CommonComponents.Tests
{
    /// <summary>Part 003's text and format helpers (jobs D1, D3 to D6, D11 to D13, D33 to D37).</summary>
    public class TextHelpersTests
    {
        [Fact]
        public void D1_CsvReaderTakesOneCellAtATime()
        {
            string remaining = "a,b,c";
            Assert.Equal("a", CSVHelper.GetNextCellContents(ref remaining));
            Assert.Equal("b,c", remaining);
            Assert.Equal("=\"123\"", CSVHelper.FormatForCSV("123", true));
        }

        [Fact]
        public void D12_SpacingRulesComeFromTheResources()
        {
            Dictionary<SpaceCharacterGroup, List<string>> spacing = TextNavigationHelper.GetSpaceCharacters("Medical_fr-CA_Radiology");

            Assert.Equal("fr-CA", TextNavigationHelper.GetCurrentCulture("Medical_fr-CA_Radiology"));
            Assert.Contains("(", spacing[SpaceCharacterGroup.LeftSpacedCharacters]);
            Assert.Contains(",", spacing[SpaceCharacterGroup.RightSpacedCharacters]);
            Assert.Contains("\n", spacing[SpaceCharacterGroup.NonSpacedCharacters]);
        }
    }
}
