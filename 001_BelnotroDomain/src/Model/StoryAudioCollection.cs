/*
 * Keeps story audio items whose names are unique, compared case-insensitively under the current
 * culture, by filtering inserts and index sets on BaseCollection.
 */
using System;
using System.Linq;
using Belnotro.Domain.Interfaces;


namespace Belnotro.Domain.Model
{
    public class StoryAudioCollection : BaseCollection<IStoryAudio>
    {
        #region Constructors
        public StoryAudioCollection()
            : base()
        { }

        #endregion

        #region Overrides

        public override void Insert(int index, IStoryAudio item)
        {
            if (item == null) throw new ArgumentNullException("item");

            // A null item throws, but an item whose name is already present is dropped without any
            // error.
            if (!this.Any<IStoryAudio>(v => v.Name.Equals(item.Name, StringComparison.CurrentCultureIgnoreCase)))
            {
                base.Insert(index, item);
            }
        }

        public override IStoryAudio this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                // The setter ignores null and any name already present, including the name at the
                // slot being replaced, so re-setting an item with the same name changes nothing.
                if (value != null && !this.Any<IStoryAudio>(v => v.Name.Equals(value.Name, StringComparison.CurrentCultureIgnoreCase)))
                {
                    base[index] = value;
                }
            }
        }

        public override void RemoveAt(int index)
        {
            // The index is range-checked here, so a bad index throws ArgumentOutOfRangeException
            // before the base call.
            if (index < 0 || index >= base.Count) throw new ArgumentOutOfRangeException("index");
            
            base.RemoveAt(index);
        }

        public override void Clear()
        {
            base.Clear();
        }

        #endregion
    }
}
