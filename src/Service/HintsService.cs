/*
 * Supplies hints as HintModel entries with ids 0 to 90 in steps of ten; ids 10 to 50 carry
 * localized names from AppResources, the rest have empty names.
 */
using FlueApp.Interface;
using FlueApp.Lang;
using FlueApp.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FlueApp.Service

{
    public class HintsService : IHintsService<HintModel>
    {
        public ICollection<HintModel> Hints
        {
            // Each read calls GetHints and returns a fresh collection, so edits to a returned
            // collection are lost on the next read.
            get => GetHints();
        }
        private ICollection<HintModel> GetHints()
        {
            return new Collection<HintModel>
            {
                new HintModel(0), //No Hint
                new HintModel(10, AppResources.Hint10),
                new HintModel(20, AppResources.Hint20),
                new HintModel(30, AppResources.Hint30),
                new HintModel(40, AppResources.Hint40),
                new HintModel(50, AppResources.Hint50),
                new HintModel(60),
                new HintModel(70),
                new HintModel(80),
                new HintModel(90)
            };
        }
    }
}
