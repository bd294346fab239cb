/*
 * Combines a height with weighted bend and pipe counts, truncating one group, into a rounded
 * integer total.
 */
using System;

namespace FlueApp.Helpers
{
    public class THLCalculator
    {
        public static int Calculate(double SelectedHF, double SelectedDeg90HorizontalBend, double SelectedDeg4530HorizontalBend, double SelectedBends4530, double SelectedFluePipes4530, double SelectedBends90)
        {
            double thl;

            // The grouped bends and pipes add only whole units. The extra 0.01 lifts exact halves:
            // 4.5 becomes 4.51, which Convert.ToInt32 rounds to 5 rather than even 4.
            thl = SelectedHF + (SelectedDeg90HorizontalBend * 1.5) + SelectedDeg4530HorizontalBend + Math.Truncate(SelectedBends90 * 0.4 + SelectedBends4530 * 0.2 + SelectedFluePipes4530 * 0.7) + 0.01;

            return (Convert.ToInt32(thl));
        }
    }
}
