/*
 * Drives the app through Phone's text screen, tapping controls by their shown names, and checks
 * the fireplace picker, the STL and TVH lists, the THL page and its total, reset, the result per
 * pipe, the adjustment help and the matching lists. Most tests begin with Phone.Start, which
 * resets and then picks a fireplace and lengths; the last two call THLCalculator.Calculate and
 * Clamp directly.
 */
using FlueApp.Helpers;
using PinchGesture;
using Xunit;
using static FlueApp.Tests.Phone;

namespace FlueApp.Tests
{
    /// <summary>
    /// Choosing a fireplace and the lengths, the result, its info pages and the matching
    /// fireplaces, through the pages as the host shows them.
    /// </summary>
    public class CalculationTests
    {
        [Fact]
        public void FireplaceListHoldsTheInProductionSystemsOrAllWithTheSwitch()
        {
            var phone = Start();

            Assert.Equal(new[] { "Model 60", "Model 75", "Model 90 Corner" }, Rows(phone.Tap("Select")));
            phone.Back();
            // Tapping the switch, shown as off, widens the list from three to five systems; a
            // system from the wider list, once picked, is shown as the fireplace.
            phone.Tap("switch: off");
            Assert.Equal(5, Rows(phone.Tap("Select")).Length);
            Assert.Equal("Model 50 Classic", Shown(phone.Tap("Model 50 Classic"), "switch: "));
        }

        [Fact]
        public void StartLengthAndVerticalHeightAreChosenFromTheirLists()
        {
            var phone = Start();

            // After reset STL shows 0, so tapping "0" after the STL label opens its list of five
            // start lengths.
            Assert.Equal(5, Rows(phone.Tap("0", STL)).Length);
            phone.Tap("Start length 1.5 m to 2 m [STL = 1.5]");
            Assert.Equal(33, Rows(phone.Tap("0", TVH)).Length);
            // Tap matches a name only up to two spaces, a star, " (disabled)" or the line end, so
            // "12" picks the 12 row and not, say, one reading 12.5.
            var main = phone.Tap("12");

            Assert.Equal("1.5", Shown(main, STL));
            Assert.Equal("12", Shown(main, TVH));
            Assert.Equal(1.5, App.FlueAppSystem.SelectedSTL);
            Assert.Equal(12, App.FlueAppSystem.SelectedTVH);
        }

        [Fact]
        public void ThlPageChoicesGiveTheCalculatedThlAndOver15DisableTheResult()
        {
            var phone = Start("Model 60", Stl01, "3");
            // Pick taps the current value after each label and then the wanted value on the list
            // that opens.
            phone.Tap("0", THL);
            Pick(phone, "Horizontal flue (m)", "2");
            Pick(phone, "90° bends in horizontal direction", "1");
            Pick(phone, "45°/30° bends in horizontal direction", "1");
            Pick(phone, "90° bends in vertical direction", "2");
            Pick(phone, "45°/30° bends in vertical direction", "3");
            Pick(phone, "Flue pipes at 45°/30° gradient (m)", "1.5");
            var main = phone.Back();

            // The shown THL must equal THLCalculator.Calculate for these six picks, which is 7.
            Assert.Equal(THLCalculator.Calculate(2, 1, 1, 3, 1.5, 2).ToString(), Shown(main, THL));
            Assert.Equal("7", Shown(main, THL));
            Assert.Contains("Flue", Rows(main));

            // Raising the horizontal flue to 10 and the 90° horizontal bends to 3 gives a THL of
            // 18, above 15, so the Flue, All and both pipe buttons show as disabled.
            phone.Tap("7", THL);
            Pick(phone, "Horizontal flue (m)", "10");
            Pick(phone, "90° bends in horizontal direction", "3");
            main = phone.Back();

            Assert.Equal("18", Shown(main, THL));
            foreach (var button in new[] { "Flue", "All", "Pipe 100/150", "Pipe 130/200" })
            {
                Assert.Contains(button + " (disabled)", Rows(main));
            }
        }

        [Fact]
        public void ResetClearsEveryInputAndTheFireplace()
        {
            var phone = Start("Model 60", Stl01, "3", "2");

            // Reset also clears the horizontal flue, which the main page does not show, so it is
            // checked through App.FlueAppSystem.SelectedHF.
            var main = phone.Tap("ResetButton.png");

            Assert.Equal("Select", Shown(main, "switch: "));
            Assert.Equal("0", Shown(main, STL));
            Assert.Equal("0", Shown(main, TVH));
            Assert.Equal("0", Shown(main, THL));
            Assert.Equal(0, App.FlueAppSystem.SelectedHF);
        }

        [Fact]
        public void ResultShowsValidityRestrictorHintAndRemarkPerPipe()
        {
            var valid = Start("Model 60", Stl01, "20", "2").Tap("Flue");

            Assert.Contains("Pipe 100/150  ✓\n✓ STL  ✓ TVH  ✓ THL\nRestrictor size  4\nHint  Insulate the flue where it runs through cold spaces.\n", valid.Replace("\r", ""));
            Assert.Contains("Pipe 130/200  ✓\n✓ STL  ✓ TVH  ✓ THL\nRestrictor size  6\n", valid.Replace("\r", ""));
            Assert.DoesNotContain("not possible", valid);

            // A TVH of 0.5 with the same other inputs fails the TVH and THL checks on pipe
            // 100/150, giving restrictor x and the not-possible message.
            var impossible = Start("Model 60", Stl01, "0.5", "2").Tap("Flue");

            Assert.Contains("Pipe 100/150  ✗\n✓ STL  ✗ TVH  ✗ THL\nRestrictor size  x\nHint\nThis combination of TVH and THL is not possible.\n", impossible.Replace("\r", ""));
        }

        [Theory]
        [InlineData("Model 60", null)]
        [InlineData("Model 75", "wide adjustment plate in the horizontal flue")]
        [InlineData("Model 90 Corner", "wide adjustment plate in the vertical outlet")]
        [InlineData("Model 50 Classic", "wide adjustment plate at the ceiling plate")]
        [InlineData("Model 110 Panorama", "slide in the vertical outlet")]
        public void FlueAdjustmentOpensTheInfoPageOfTheSystemsAdjustment(string fireplace, string explanation)
        {
            var phone = Start(fireplace, Stl01, "20", "2");
            phone.Tap("Flue");

            var page = phone.Tap("Flue adjustment");

            // A null explanation means the system has no adjustment help, so tapping leaves the
            // Result page on top.
            if (explanation == null)
            {
                Assert.StartsWith("== Result ==", page);
            }
            else
            {
                Assert.StartsWith("== Help ==", page);
                Assert.Contains(explanation, page);
            }
        }

        [Fact]
        public void MatchingListsTheValidInProductionSystemsPerPipeAndPickingOneSelectsIt()
        {
            var phone = Start("Model 60", Stl01, "3", "2");

            // All lists the in-production systems valid for these inputs; each pipe button lists a
            // subset, and picking one there makes it the fireplace.
            Assert.Equal(new[] { "Model 60", "Model 75", "Model 90 Corner" }, Rows(phone.Tap("All")));
            phone.Back();
            Assert.Equal(new[] { "Model 60", "Model 90 Corner" }, Rows(phone.Tap("Pipe 100/150")));
            phone.Back();
            Assert.Equal(new[] { "Model 60", "Model 75" }, Rows(phone.Tap("Pipe 130/200")));
            var main = phone.Tap("Model 75");

            Assert.Equal("Model 75", Shown(main, "switch: "));
        }

        [Fact]
        public void CalculateScalesHorizontalBendsAndTruncatesTheVerticalShare()
        {
            Assert.Equal(3, THLCalculator.Calculate(1, 1, 0, 0, 0, 0));
            Assert.Equal(6, THLCalculator.Calculate(2, 0, 3, 1, 1, 1));
        }

        [Fact]
        public void ClampKeepsAValueWithinItsBounds()
        {
            Assert.Equal(3, 5.0.Clamp(0, 3));
            Assert.Equal(0, (-1.0).Clamp(0, 3));
            Assert.Equal(2, 2.0.Clamp(0, 3));
        }
    }
}
