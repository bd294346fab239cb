/*
 * Each test resets the app, works on the app-wide view model from App.FlueAppSystem with STL fixed
 * at 0.1, and assigns single-cell systems built by OneCell. It then reads the derived validity,
 * restrictor, hint and remark properties for both pipes. The matching tests also replace the view
 * model's Systems list, so they rely on the reset that each constructor run performs.
 */
using System.Collections.Generic;
using FlueApp.Lang;
using FlueApp.Model;
using FlueApp.ViewModel;
using Xunit;

namespace FlueApp.Tests
{
    /// <summary>
    /// The rules the result and matching rest on, read from the view model for systems of one
    /// cell (TVH 0, THL 0) in both tables.
    /// </summary>
    public class RestrictorRuleTests
    {
        readonly FlueAppSystemsVM _vm;

        public RestrictorRuleTests()
        {
            // xUnit builds a new instance for every test, so this reset runs before each one and
            // clears selections left by the previous test.
            new Phone().Tap("ResetButton.png");
            _vm = App.FlueAppSystem;
            // With STL 0.1, a header of 0.1 is met exactly, while the 2.0 header used below asks
            // for more.
            _vm.SelectedSTL = 0.1;
        }

        static FlueAppSystemModel OneCell(string cell, string header, int lifeCycle = 1)
        {
            // The tables are filled through indexer initializers, which write into the
            // dictionaries the model already holds; key 0 is the only row and column, so a TVH or
            // THL other than 0 finds no entry.
            return new FlueAppSystemModel
            {
                Name = "Test fireplace",
                ProductLifeCycle = lifeCycle,
                Table1 = { [0] = new Dictionary<double, string> { [0] = cell } },
                Table1Header = { [0] = header },
                Table2 = { [0] = new Dictionary<double, string> { [0] = cell } },
                Table2Header = { [0] = header }
            };
        }

        [Fact]
        public void MinusOneHeaderNeedsNoStlAndAnUnreadableHeaderNeeds99()
        {
            _vm.SelectedSystem = OneCell("2", "-1");
            Assert.True(_vm.IsValidStl100150);
            Assert.Equal(FlueAppSystemsVM.ValidEmoji, _vm.ValidTotal100150);
            Assert.False(_vm.HasRemark100150);

            // An unreadable header is treated as needing STL 99, which 0.1 cannot meet.
            _vm.SelectedSystem = OneCell("2", "n/a");
            Assert.False(_vm.IsValidStl100150);
            Assert.Equal(FlueAppSystemsVM.InvalidEmoji, _vm.ValidTotal100150);
            Assert.Equal(AppResources.RemarkStlShort + "99", _vm.Remark100150);
        }

        [Fact]
        public void ImpossibleCombinationRemarkWinsOverTooShortStl()
        {
            // Both faults are present here, the cell x and a header above the 0.1 STL, yet only
            // the combination remark is reported.
            _vm.SelectedSystem = OneCell("x", "2.0");

            Assert.False(_vm.IsValidStl130200);
            Assert.Equal("x", _vm.RestrictorValue130200);
            Assert.Equal(AppResources.RemarkCombNotPossible, _vm.Remark130200);
        }

        [Fact]
        public void CellWithoutHintGivesRestrictorAndNoHint()
        {
            _vm.SelectedSystem = OneCell("3", "0.1");

            Assert.Equal("3", _vm.RestrictorValue100150);
            Assert.Null(_vm.ResultText100150);
            Assert.True(_vm.IsValidTvhThl100150);

            // The fraction .40 of the cell selects Hint40 instead of no hint.
            _vm.SelectedSystem = OneCell("3.40", "0.1");
            Assert.Equal(AppResources.Hint40, _vm.ResultText100150);
        }

        [Fact]
        public void HeightOrLengthWithoutATableEntryIsAnImpossibleCombination()
        {
            _vm.SelectedSystem = OneCell("2", "0.1");
            _vm.SelectedHF = 1;
            Assert.Equal("x", _vm.RestrictorValue100150);
            Assert.Equal(AppResources.RemarkCombNotPossible, _vm.Remark100150);

            _vm.SelectedHF = 0;
            _vm.SelectedTVH = 1;
            Assert.False(_vm.IsValidTvhThl130200);
            // Leaving this system as the only candidate shows that a TVH with no table row keeps
            // it out of the matching list.
            _vm.Systems.Clear();
            _vm.Systems.Add(_vm.SelectedSystem);
            Assert.Empty(_vm.GetMatchingFireplaces(FlueAppSystemsVM.PipeType.all));
        }

        [Fact]
        public void MatchingListsOnlyValidSystemsInProduction()
        {
            // Lifecycle 2 and the cell x each exclude a system, so only the third, renamed one is
            // expected.
            var inService = OneCell("1", "0.1", lifeCycle: 2);
            var impossible = OneCell("x", "0.1");
            var inProduction = OneCell("1", "0.1");
            inProduction.Name = "Valid fireplace";
            _vm.Systems.Clear();
            _vm.Systems.Add(inService);
            _vm.Systems.Add(impossible);
            _vm.Systems.Add(inProduction);

            Assert.Equal(new[] { "Valid fireplace" }, _vm.GetMatchingFireplaces(FlueAppSystemsVM.PipeType.all));
        }
    }
}
