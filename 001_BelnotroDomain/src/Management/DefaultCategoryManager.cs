using System;
using System.Collections.Generic;

namespace Belnotro.Domain.Management
{
    /// <summary>
    /// Maps the built-in default categories to the category ids stored in the model database.
    /// None, and any category without an id, maps to DomainConstants.SpecialCategoryId; an id
    /// that belongs to no default category maps to None.
    /// </summary>
    public static class DefaultCategoryManager
    {
        #region Category ids

        private static readonly Dictionary<DefaultComponentCategory, Guid> sm_componentCategoryIds =
            new Dictionary<DefaultComponentCategory, Guid>
            {
                { DefaultComponentCategory.Basic, new Guid(@"583cdd44-81bb-4f65-b608-1dd4974d0aa6") },
                { DefaultComponentCategory.Shapes, new Guid(@"71df1216-9096-49fc-b8e4-8677d167454d") },
                { DefaultComponentCategory.Button, new Guid(@"a902febe-9f73-4b7e-8c94-f4aca6ad941b") },
                { DefaultComponentCategory.Charts, new Guid(@"0b7af34c-c303-454f-94e9-a005d53a2da7") },
                { DefaultComponentCategory.TextWidgets, new Guid(@"b050bb76-090a-4d2e-9d4d-219369ce89d6") },
                { DefaultComponentCategory.Surveys, new Guid(@"90ec722b-bd55-4d2b-be08-88c05ccadbfb") },
                { DefaultComponentCategory.Interactive, new Guid(@"d3fbe17a-0654-4aa8-b722-fe412b8be3f5") },
                { DefaultComponentCategory.Assessment, new Guid(@"bd9f8e9e-8fe7-4dae-b1e0-fc36da5ef211") },
                { DefaultComponentCategory.DynamicData, new Guid(@"e42818ad-df73-4880-9827-9dba45b8a9c9") },
                { DefaultComponentCategory.Effects, new Guid(@"ebab8bb6-08fe-4cc7-a597-3a8cd88c5937") },
                { DefaultComponentCategory.CallToAction, new Guid(@"2b262c54-a399-4b57-a61f-8ffbdccf70bc") },
                { DefaultComponentCategory.Forms, new Guid(@"e214831c-a864-45c7-805a-0973762a6022") }
            };

        private static readonly Dictionary<DefaultEffectCategory, Guid> sm_effectCategoryIds =
            new Dictionary<DefaultEffectCategory, Guid>();

        #endregion

        #region Components

        public static Guid GetDefaultComponentCategoryGuid(DefaultComponentCategory category)
        {
            Guid id;
            return sm_componentCategoryIds.TryGetValue(category, out id) ? id : DomainConstants.SpecialCategoryId;
        }

        public static DefaultComponentCategory GetDefaultComponentCategory(Guid categoryId)
        {
            foreach (KeyValuePair<DefaultComponentCategory, Guid> pair in sm_componentCategoryIds)
            {
                if (pair.Value == categoryId) return pair.Key;
            }
            return DefaultComponentCategory.None;
        }

        #endregion

        #region Effects

        public static Guid GetDefaultEffectCategoryGuid(DefaultEffectCategory category)
        {
            Guid id;
            return sm_effectCategoryIds.TryGetValue(category, out id) ? id : DomainConstants.SpecialCategoryId;
        }

        public static DefaultEffectCategory GetDefaultEffectCategory(Guid categoryId)
        {
            foreach (KeyValuePair<DefaultEffectCategory, Guid> pair in sm_effectCategoryIds)
            {
                if (pair.Value == categoryId) return pair.Key;
            }
            return DefaultEffectCategory.None;
        }

        #endregion
    }
}
