/*
 * Seven adjustment kinds: a restrictor, plus horizontal, vertical and ceiling-plate variants in
 * wide and slide forms.
 */
namespace FlueApp.Model
{
    public enum FlueAdjustment { FlueRestrictor, StuwWaardeHorizontalWide, StuwWaardeVerticalWide, StuwWaardeCeilingPlateWide,
        StuwWaardeHorizontalSlide, StuwWaardeVerticalSlide, StuwWaardeCeilingPlateSlide }
}
