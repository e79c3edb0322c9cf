/*
 * Turns a ComponentDTO into a local search result. The constructor copies the component's name,
 * author, description and icon into the base fields, and takes the size from the SWF resource's
 * byte length when that resource exists.
 */
using System;
using System.Drawing;
using Belnotro.ModelComponentDB.Data;

namespace Belnotro.Search.Model
{
    public class ResultsComponent : ResultsItem
    {
        private ComponentDTO component = null;

        public ResultsComponent(ComponentDTO componentDTO)
            : base()
        {
            this.component = componentDTO;
            base._locationType = ResourceLocationType.Local;

            base._title = component.Name;
            base._author = component.Author;
            base._description = component.Description;
            base._thumbnailImage = component.Icon;

            base._description = component.Description;

            // Without a SWF resource, the file size keeps whatever value ResultsItem's constructor
            // gave it.
            if (component.ComponentSWF != null)
            {
                base._fileSize = (long)component.ComponentSWF.ResourceItem.Length;
            }

            base._source = "Belnotro Marketplace";

        }

        public override FileType Type
        {
            get { return ResultsItem.FileType.Component; }
        }

        public ComponentDTO Component
        {
            get { return component; }
        }
    }
}
