using System;
using System.Collections.Generic;
using Belnotro.Domain.Interfaces;

namespace Belnotro.Main.Management {            
    /// <summary>
    /// Defines the parameters to use while building a story package
    /// </summary>
    public class StoryPackageParameters {
        /// <summary>
        /// Null until first read; the getter then replaces it with an empty list, which means the
        /// full story.
        /// </summary>
        IEnumerable<INode> m_selectedNodes;
        /// <summary>
        /// Scaling and compression default to off, with a factor of 1.0 and quality 100, so a
        /// default object leaves images as they are.
        /// </summary>
        Boolean m_scaleImages = false;
        Boolean m_compressImages = false;
        Double m_scaleFactor = 1.0d;
        Int32 m_imageQuality = 100;

        public StoryPackageParameters() {
        }

        /// <summary>
        /// Defines the subset of nodes that will be included in the final story package. Empty sequence signifies full story.
        /// </summary>
        public IEnumerable<INode> SelectedNodes {
            get {
                if (m_selectedNodes == null) {
                    m_selectedNodes = new List<INode>();
                }
                return m_selectedNodes;
            }
            // Setting null is allowed; the next read turns it back into an empty list, meaning the
            // full story.
            set { m_selectedNodes = value; }
        }

        /// <summary>
        /// Defines whether or not the images will be scaled
        /// </summary>
        public Boolean ScaleImages {
            get { return m_scaleImages; }
            set { m_scaleImages = value; }
        }

        /// <summary>
        /// Defines the scaling factor to use.
        /// </summary>
        public Double ScaleFactor {
            get { return m_scaleFactor; }
            set { 
                // Zero and negative factors are rejected; values above 1 are accepted, so 2.0 is a
                // valid factor.
                if(value <= 0) 
                    throw new ArgumentOutOfRangeException("value", "Scale Factor must be greater than 0");
                m_scaleFactor = value; 
            }
        }

        /// <summary>
        /// Defines whether or not the images will be compressed
        /// </summary>
        public Boolean CompressImages {
            get { return m_compressImages; }
            set { m_compressImages = value; }
        }

        /// <summary>
        /// Defines the compression quality.
        /// </summary>
        public Int32 ImageQuality {
            get { return m_imageQuality; }
            set {
                // Valid range is 0 to 100 inclusive; 0 and 100 are both accepted and 101 throws.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", "Image Quality must be greater than or equal to 0");
                if(value > 100)
                    throw new ArgumentOutOfRangeException("value", "Image Quality must be less than or equal to 100");
                m_imageQuality = value; 
            }
        }
    }

}
