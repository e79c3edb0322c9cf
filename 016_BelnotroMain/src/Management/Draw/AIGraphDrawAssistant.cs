/*
 * Supplies the sizes, colors, brushes, pens and image attributes used to draw the story graph,
 * grouped by what they draw: edit marks, text, background, page models, pages, chapters and
 * connections. Many sizes are a base constant multiplied by the registered ZoomControl's
 * ZoomPercentage and then clamped to a range, so they are recomputed from the current zoom on
 * every read. Colors and brushes are static readonly and shared. Every Pen property returns a new
 * Pen, and many of those take their width from the current zoom.
 */
namespace Belnotro.Main.Management.Draw {
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    using Belnotro.Domain.Interfaces;
    using Belnotro.Domain.Facade;
    using Belnotro.UIComponents;
    using Belnotro.UIComponents.View.CustomControls;


    using Belnotro.Main.Service.Application;
    using Belnotro.Main.Model.Domain;
    using Belnotro.Properties;


    using Belnotro.Services;

    using System.Diagnostics.CodeAnalysis;

    public static class AIGraphDrawAssistant {
        private static int CorrectValue(decimal input) {
            return (int)Math.Ceiling(input);
        }

        /// <summary>
        /// Base page size at a zoom of 1. Page.PageWidth and PageHeight multiply these values by
        /// the zoom; DefaultPageWidth and DefaultPageHeight return them unscaled.
        /// </summary>
        public const float DefaultNodeWidth = 160.0f;
public const float DefaultNodeHeight = 120.0f;
        /// <summary>
        /// Base connection lengths, scaled by Connection.LeaderLength and LineLength. At zoom 1
        /// their sum is 25 + 75 = 100, which matches Connection.DefaultSpacing.
        /// </summary>
        public const float DefaultLeaderLength = 25.0f;
        public const float DefaultLineLength = 75.0f;


        public const float EdgeScaleFactor = 0.5454f;
      
        
        // Line Section
        public const float DefaultLineWidth = 3.0f;
        /// <summary>
        /// DefaultLineWidth above and this value are the bases that Connection.LineWidthNotSelected
        /// and LineWidthSelected multiply by the zoom.
        /// </summary>
        public const float DefaultLineSelectedWidth = 4.0f;

        /// <summary>
        /// Chapter.NonSelectedPenWidth uses this outer constant, while inside Page the same name
        /// resolves to Page's own property, which has the same value of 3.
        /// </summary>
        public const float DefaultNonSelectedPenWidth = 3.0f;
        public const float DefaultSelectedPenWidth = 4.0f;
        public const float DefaultEditedPenWidth = 5.0f;
        // ArrowHead Section
        public const float DefaultArrowHeadHeight = 6.0f;
        /// <summary>
        /// Base arrowhead sizes, which Connection.ArrowHeadWidth and ArrowHeadHeight scale and
        /// clamp.
        /// </summary>
        public const float DefaultArrowHeadWidth = 5.0f;

        
        /// <summary>
        /// The source of the zoom factor for every zoom-dependent property. It starts null, so
        /// SetZoomControl must run before any of those properties is read; otherwise the read
        /// throws NullReferenceException.
        /// </summary>
        private static ZoomControl m_zoomControl = null;

        /// <summary>
        /// Replaces the shared zoom source; every later read of a zoom-dependent size uses the new
        /// control.
        /// </summary>
        public static void SetZoomControl(ZoomControl zoomControl) {
           m_zoomControl = zoomControl;
        }


        public static ZoomControl ZoomControl {
            get {
                return m_zoomControl;
            }
        }
        
        

        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Edit {
            /// <summary>
            /// Black with alpha 30 of 255, so anything under the highlight is darkened only
            /// slightly.
            /// </summary>
            public static readonly Brush Highlight = new SolidBrush(System.Drawing.
                Color.FromArgb(30, 0, 0, 0));
            public static readonly Brush Copy = Brushes.LightGray;
            public static readonly Brush Cut = Brushes.LightGray;
            /// <summary>
            /// These edit pens and brushes are single shared instances created when the class is
            /// initialized, unlike the pens the properties below return.
            /// </summary>
            public static readonly Pen HotSpotBorderPen = new Pen(System.Drawing.
                Color.FromArgb(240, 216, 120));
            public static readonly Brush HotSpotInteriorBrush = new SolidBrush(System.Drawing.
                Color.Yellow);

            /// <summary>
            /// Both attribute objects are created on first access and cached, so every later read
            /// returns the same instance.
            /// </summary>
            private static ImageAttributes m_default = null;
            private static ImageAttributes m_cutImageAttributes = null;

            /// <summary>
            /// Image Attributes
            /// </summary>
            public static ImageAttributes DefaultImageAttributes {
                get {
                    if (m_default == null) {
                         // An identity matrix, so images drawn with these attributes keep their
                         // colors and alpha unchanged.
                         float[][] colorMatrixElements = {
                            new float[] {1,  0,  0,  0, 0},
                            new float[] {0,  1,  0,  0, 0},
                            new float[] {0,  0,  1,  0, 0},
                            new float[] {0,  0,  0,  1, 0},
                            new float[] {0,  0,  0,  0, 1}};

                        ColorMatrix          colorMatrix           = new ColorMatrix(colorMatrixElements);
                        ImageAttributes      imageAttributes       = new ImageAttributes();
                        // ColorAdjustType.Bitmap limits the matrix to bitmap drawing.
                        imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                        m_default = imageAttributes;
                    }
                    return m_default;
                }
            }
           /// <summary>
            /// Image Attributes for Cut Transparency
            /// </summary>
            public static ImageAttributes CutImageAttributes {
          get {
              if (m_cutImageAttributes == null) {
                  // The fourth diagonal entry multiplies each pixel's alpha, so a fully opaque
                  // pixel (255) is drawn at about 102. That is the same alpha
                  // CollapsedInteriorCutBrush uses.
                  float[][] colorMatrixElements = {
                     new float[] {1,  0,  0,  0, 0},
                       new float[] {0,  1,  0,  0, 0},
                        new float[] {0,  0,  1,  0, 0},
                        new float[] {0,  0,  0, .40f, 0},//Transparency 40%
                        new float[] {0,  0,  0,  0,  1}};

                  ColorMatrix          colorMatrix           = new ColorMatrix(colorMatrixElements);
                  ImageAttributes      imageAttributes       = new ImageAttributes();
                  imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                  m_cutImageAttributes = imageAttributes;
              }
              return m_cutImageAttributes;
                }
            }
        }   

        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Font {
            /// <summary>
            /// These are static readonly fields, so the fonts are read from Settings once, when
            /// this class is first used. Later changes to the settings do not reach them.
            /// </summary>
            public static readonly System.Drawing.Font TextFont =
                Settings.Default.ModelsFont;
            public static readonly System.Drawing.Font HoverFont =
                Settings.Default.SystemFont;
            public static readonly Brush TextBrush = SystemBrushes.ControlText;
        }

        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Graph {

            public static Color GraphFillColor {
                get {
                    // Read from Settings on every access, unlike the fonts, so a changed
                    // background shows up on the next read.
                    return Settings.Default.ApplicationBackground;
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class PageModel {

            /// <summary>
            /// Independent of zoom: the width is 75 + 2 × 19 = 113 and the height is 56 + 2 × 19 =
            /// 94.
            /// </summary>
            public static float PageModelWidth {
                get {
                    return ( IconWidth + (Margin * 2) );
                }
            }

            public static float PageModelHeight{
                get {
                    return ( IconHeight + (Margin * 2) );
                }
            }

            public static float IconWidth {
                get {
                    return DefaultLineLength;
                }
            }

            public static float IconHeight {
                get {
                    return 56;
                }
            }

            public static float Margin {
                get {
                    return 19;
                }
            }

            /// <summary>
            /// A shared brush; PageModelPen wraps it in a new 3-wide Pen on every access, and the
            /// caller owns that pen.
            /// </summary>
            public static readonly Brush PageModelBrush = new SolidBrush(Color.FromArgb(98,96,94));
            public static float PageModelPenWidth {
                get {
                    return 3f;
                }
            }
            public static Pen PageModelPen {
                get {
                    return new Pen(PageModelBrush, PageModelPenWidth);
                }
            }
        }

        
        
        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Page {
            /// <summary>
            /// Fixed at width 1 regardless of zoom. NonSelectedPen below uses the same brush but a
            /// zoom-scaled width.
            /// </summary>
            public static Pen DefaultNodePen {
                get {
                    return new Pen(NonSelectedBrush, DefaultNodeBorderThickness);
                }
            }

            public static Pen NonSelectedPen {
                get {
                    return new Pen(NonSelectedBrush, NonSelectedPenWidth);
                }
            }

            public static Pen SelectedPen {
                get {
                    return new Pen(SelectedBrush, SelectedPenWidth);
                }
            }

            public static Pen EditingPenFocused {
                get {
                    return new Pen(EditingBrushFocused, EditingPenWidth);
                }
            }

            public static Pen EditingPenUnFocused {
                get {
                    return new Pen(EditingBrushUnFocused, EditingPenWidth);
                }
            }

            /// <summary>
            /// A white pen of fixed width 2, independent of zoom.
            /// </summary>
            public static Pen SpacerPen {
                get {
                    return new Pen(SpacerBrush, 2.0f);
                }
            }

            public static float PageWidth {
                get {
                    // Example: at a zoom of 0.5 the width is 160 × 0.5 = 80 and PageHeight is 120
                    // × 0.5 = 60.
                    float zoom = (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage;
                    return DefaultNodeWidth * zoom;
                }
            }

            public static float PageHeight {
                get {
                    float zoom = (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage;
                    return DefaultNodeHeight * zoom;
                }
            }

            public static float DefaultPageWidth {
                get {
                    return DefaultNodeWidth;
                }
            }

            public static float DefaultPageHeight {
                get {
                    return DefaultNodeHeight;
                }
            }

            

            /// <summary>
            /// Fixed at 100 / 2 = 50. Margin below equals it at zoom 1, where LineLength +
            /// LeaderLength is 75 + 25.
            /// </summary>
            public static float MarginDefault {
                get{
                    return AIGraphDrawAssistant.Connection.DefaultSpacing/2;
                }
            }


            /// <summary>
            /// Follows the zoom through Connection.TotalSpacing. Above a zoom of 175 both lengths
            /// stop scaling, so this stays at 50.
            /// </summary>
            public static float Margin {
                get{
                    return AIGraphDrawAssistant.Connection.TotalSpacing/2;
                }
            }

            public static float DefaultNonSelectedPenWidth {
                get {
                    return 3f;
                }
            }

             /// <summary>
             /// Clamped to the range 1 to 5. A zoom of 2 gives 3 × 2 = 6, which is cut to 5; a zoom
             /// of 0.25 gives 0.75, which is raised to 1.
             /// </summary>
             public static float NonSelectedPenWidth {
                get {
                    float penWidth = DefaultNonSelectedPenWidth * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage;

                    if (penWidth < 1)
                        penWidth = 1;
                    if (penWidth > 5 )
                        penWidth = 5;
                   
                    return penWidth;
                }
            }

            /// <summary>
            /// Clamped to 2 to 8. A zoom of 0.25 gives 1, which is raised to 2, so a selected
            /// outline stays wider than the unselected minimum of 1.
            /// </summary>
            public static float SelectedPenWidth {
                get {
                    float penWidth = 4F * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage;
                    
                    if (penWidth < 2)
                        penWidth = 2;
                    if (penWidth > 8 )
                        penWidth = 8;
                   
                    return penWidth;
                }
            }

            public static float DefaultEditingPenWidth {
                get {
                    return 5f;
                }
            }

            /// <summary>
            /// Clamped to 2 to 10; a zoom of 3 gives 15, which is cut to 10.
            /// </summary>
            public static float EditingPenWidth {
                get {
                    float penWidth = 5 * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage;
                    
                    if (penWidth < 2)
                        penWidth = 2;
                    if (penWidth > 10 )
                        penWidth = 10;
                   
                    return penWidth;
                }
            }

            /// <summary>
            /// Static field initializers run in textual order, so these colors must stay above the
            /// brushes built from them. If they were moved below, the brushes would be built from
            /// the default Color value.
            /// </summary>
            public static readonly Color NonSelectedColor = Color.FromArgb(98, 96, 94);
            public static readonly Color SelectedColor = Color.FromArgb(0,51,204);
            public static readonly Color EditingColorFocused = Color.FromArgb(226, 16, 80);
            public static readonly Color EditingColorUnFocused = Color.FromArgb(91, 158, 237);

            public static readonly Brush NonSelectedBrush = new SolidBrush(AIGraphDrawAssistant.Page.NonSelectedColor);
            public static readonly Brush SelectedBrush = new SolidBrush(AIGraphDrawAssistant.Page.SelectedColor);
            public static readonly Brush EditingBrushFocused = new SolidBrush(AIGraphDrawAssistant.Page.EditingColorFocused);
            public static readonly Brush EditingBrushUnFocused = new SolidBrush(AIGraphDrawAssistant.Page.EditingColorUnFocused);
            public static readonly Brush SpacerBrush = new SolidBrush(Color.White);
            public static readonly float DefaultNodeBorderThickness = 1.0f;
        }
        

        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Chapter {

            /// <summary>
            /// The same 1 to 5 clamp as Page.NonSelectedPenWidth, based on the outer constant. It
            /// is private and feeds only the three expanded border pens.
            /// </summary>
            private static float NonSelectedPenWidth {
                get {
                    float penWidth = (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage * DefaultNonSelectedPenWidth;
                    
                    if (penWidth < 1)
                        penWidth = 1;
                    if (penWidth > 5 )
                        penWidth = 5;
                    return penWidth;
                }
            }



            /// <summary>
            /// The expanded border pens take their colors from the matching Connection colors and
            /// each returns a new Pen.
            /// </summary>
            public static Pen ExpandedNoRulesBorderPen {
                get {
                    return new Pen(ExpandedNoRulesBorderColor, NonSelectedPenWidth);
                }
            }

            public static Pen ExpandedLinksToBorderPen {
                get {
                    return new Pen(ExpandedLinksToBorderColor, NonSelectedPenWidth);
                }
            }

            public static Pen ExpandedTransfersToBorderPen {
                get {
                    return new Pen(ExpandedTranfersToBorderColor, NonSelectedPenWidth);
                }
            }
                        
            /// <summary>
            /// Uses Page's selected and editing brushes but Chapter's own widths, whose lower limit
            /// is 1 instead of Page's 2.
            /// </summary>
            public static Pen SelectedPen {
                get {
                    return new Pen(AIGraphDrawAssistant.Page.SelectedBrush, SelectedPenWidth);
                }
            }

            public static Pen EditingPenFocused {
                get {
                    return new Pen(AIGraphDrawAssistant.Page.EditingBrushFocused, EditingPenWidth);
                }
            }

            public static Pen EditingPenUnFocused {
                get {
                    return new Pen(AIGraphDrawAssistant.Page.EditingBrushUnFocused, EditingPenWidth);
                }
            }

            /// <summary>
            /// Clamped to 1 to 8. A zoom of 0.2 gives 0.8, which is raised to 1, whereas
            /// Page.SelectedPenWidth would give 2.
            /// </summary>
            private static float SelectedPenWidth {
                get {
                    float penWidth = 4F * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage;
                    
                    if (penWidth < 1)
                        penWidth = 1;
                    if (penWidth > 8 )
                        penWidth = 8;
                   
                    return penWidth;
                }
            }

            /// <summary>
            /// Public, unlike SelectedPenWidth above, and clamped to 1 to 10; a zoom of 0.1 gives
            /// 0.5, which is raised to 1.
            /// </summary>
            public static float EditingPenWidth {
                get {
                    float penWidth = 5 * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage;
                    
                    if (penWidth < 1)
                        penWidth = 1;
                    if (penWidth > 10 )
                        penWidth = 10;
                   
                    return penWidth;
                }
            }

            /// <summary>
            /// Example: a zoom of 0.5 gives 4 × 0.5 = 2, and a zoom of 2 gives 8, which is cut to
            /// 5.
            /// </summary>
            public static Pen CollapsedBorderPen {
                get {
                    float penWidth = (4F * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage);
                    if (penWidth < 1)
                        penWidth = 1;
                    if (penWidth > 5 )
                        penWidth = 5;
                    return new Pen(CollapedBorderColor, penWidth);
                }
            }

            /// <summary>
            /// Clamped to 1 to 4 from a base of 2; a zoom of 3 gives 6, which is cut to 4.
            /// </summary>
            public static Pen PaperClipPen {
                get {
                    float penWidth = (2F * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage);
                    if (penWidth < 1)
                        penWidth = 1;
                    if (penWidth > 4 )
                        penWidth = 4;
                    return new Pen(Color.Black, penWidth);
                }
            }

            public static Pen TargetBorderPen {
                get {
                    float penWidth = (4F * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage);
                    if (penWidth < 1)
                        penWidth = 1;
                    if (penWidth > 5 )
                        penWidth = 5;
                    return new Pen(System.Drawing.Color.FromArgb(55, 136, 199), penWidth);
                }
            }

            /// <summary>
            /// Same base as TargetBorderPen but capped at 4 instead of 5.
            /// </summary>
            public static Pen TargetPlusMinusPen {
                get {
                    float penWidth = (4F * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage);
                    if (penWidth < 1)
                        penWidth = 1;
                    if (penWidth > 4 )
                        penWidth = 4;
                    return new Pen(System.Drawing.Color.Black, penWidth);
                }
            }


            /// <summary>
            /// Floored at a quarter of Page.PageHeight: at zoom 1, 32 is below 160 / 4 = 40, so the
            /// result is 40.
            /// </summary>
            public static float TargeSize {
                get {
                float targetSize = 32F * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage;
                if (targetSize < Page.PageHeight/4f) {
                    targetSize = Page.PageHeight/4f;
                }
                return targetSize;
                }
            }

            /// <summary>
            /// Clamped to 1 to 15; a zoom of 0.1 gives 0.5, which is raised to 1.
            /// </summary>
            public static float TargetOffset {
                get {
                    float targetOffset = 5 * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage;

                    if (targetOffset < 1)
                        targetOffset = 1;
                    if (targetOffset > 15 )
                        targetOffset = 15;
                    return targetOffset;
                }
            }
            
           
           

            public static readonly Color CollapedBorderColor = Color.FromArgb(98, 96, 94);
            /// <summary>
            /// Reading Connection's static colors runs Connection's static initialization first, so
            /// these fields get the real colors even though Connection is declared below.
            /// </summary>
            public static readonly Color ExpandedNoRulesBorderColor = AIGraphDrawAssistant.Connection.NoRulesColor;
            public static readonly Color ExpandedLinksToBorderColor = AIGraphDrawAssistant.Connection.LinkWithRulesColor;
            public static readonly Color ExpandedTranfersToBorderColor = AIGraphDrawAssistant.Connection.TransferWithRulesColor;
            public static readonly SolidBrush TargetInteriorBrush = new SolidBrush(Color.White);

            public static readonly Color ExpandedNoRulesInteriorColor = Color.FromArgb(200, 199, 197);
            public static readonly Color ExpandedLinksToInteriorColor = Color.FromArgb(144, 173, 210);
            public static readonly Color ExpandedTranfersToInteriorColor = Color.FromArgb(127, 197, 118);
            /// <summary>
            /// Each interior brush is built from the color declared just above it, which the
            /// textual initializer order requires.
            /// </summary>
            public static readonly SolidBrush ExpandedNoRulesInteriorBrush = new SolidBrush( AIGraphDrawAssistant.Chapter.ExpandedNoRulesInteriorColor );
            public static readonly SolidBrush ExpandedLinksToInteriorBrush = new SolidBrush(AIGraphDrawAssistant.Chapter.ExpandedLinksToInteriorColor);
            public static readonly SolidBrush ExpandedTransfersToInteriorBrush = new SolidBrush(AIGraphDrawAssistant.Chapter.ExpandedTranfersToInteriorColor);

            public static readonly Color CollapsedInteriorColor = Color.FromArgb(198, 189, 177);
            public static readonly SolidBrush CollapsedInteriorBrush = new SolidBrush(AIGraphDrawAssistant.Chapter.CollapsedInteriorColor);
            /// <summary>
            /// Alpha 102 of 255 over the collapsed interior color, the same opacity that
            /// CutImageAttributes produces for opaque pixels.
            /// </summary>
            public static readonly SolidBrush CollapsedInteriorCutBrush = new SolidBrush(Color.FromArgb(102, AIGraphDrawAssistant.Chapter.CollapsedInteriorColor));
        }

        [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
        public static class Connection {

            /// <summary>
            /// Clamped to 2 to 6. A zoom of 0.2 gives 1, which is raised to 2; a zoom of 2 gives
            /// 10, which is cut to 6.
            /// </summary>
            public static float ArrowHeadWidth {
                get {
                    float penWidth = DefaultArrowHeadWidth * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage;

                    if (penWidth < 2)
                        penWidth = 2;
                    if (penWidth > 6 )
                        penWidth = 6;
                    return penWidth;
                }
            }


            /// <summary>
            /// Clamped to 3 to 8: a zoom of 1 gives 6 unchanged, and a zoom of 0.25 gives 1.5,
            /// which is raised to 3.
            /// </summary>
            public static float ArrowHeadHeight {
                get {
                    float penWidth = DefaultArrowHeadHeight * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage;

                    if (penWidth < 3)
                        penWidth = 3;
                    if (penWidth > 8 )
                        penWidth = 8;
                    return penWidth;
                }
            }

            /// <summary>
            /// The sum of the two scaled lengths; Page.Margin halves it.
            /// </summary>
            public static float TotalSpacing {
                    get {
                        return LineLength + LeaderLength;
                    }
            }

             /// <summary>
             /// Constant and independent of zoom; Page.MarginDefault halves it.
             /// </summary>
             public static float DefaultSpacing {
                    get {
                        return 100;
                    }
            }


            /// <summary>
            /// Above a zoom of 175 the unscaled 75 is returned. Otherwise the result is 75 × zoom
            /// with a floor of 10, so a zoom of 0.1 gives 7.5, which is raised to 10.
            /// </summary>
            public static float LineLength {
                get{
                    decimal zoom = AIGraphDrawAssistant.m_zoomControl.ZoomPercentage;
                    
                    if (zoom > 175 ) 
                        return DefaultLineLength;
                    float lineLength = DefaultLineLength * (float)zoom;
                    if (lineLength < 10)
                        lineLength = 10;
                    
                    return lineLength; 
                }

            }



            /// <summary>
            /// Same rule as LineLength but with a floor of 3: a zoom of 0.1 gives 2.5, which is
            /// raised to 3, and above 175 the unscaled 25 is returned.
            /// </summary>
            public static float LeaderLength {
                get{
                    decimal zoom = AIGraphDrawAssistant.m_zoomControl.ZoomPercentage;
                    
                    if (zoom > 175 )
                        return DefaultLeaderLength;
                    
                    float leaderLength = DefaultLeaderLength * (float)zoom;
                    
                    if (leaderLength < 3)
                        leaderLength = 3;
                    return leaderLength; 
                }

            }




            /// <summary>
            /// Only a floor of 1 and no upper limit, so a zoom of 4 gives 3 × 4 = 12.
            /// </summary>
            public static float LineWidthNotSelected {
                get {
                    float linewidth = (DefaultLineWidth * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage);
                    if (linewidth < 1)
                        linewidth = 1;
                    
                    
                    return linewidth;
                }
            }

            /// <summary>
            /// Same rule with base 4, so at a zoom of 1 a selected line is 4 wide against 3 for an
            /// unselected one.
            /// </summary>
            public static float LineWidthSelected {
                get {
                    float linewidth = (DefaultLineSelectedWidth * (float)AIGraphDrawAssistant.m_zoomControl.ZoomPercentage);
                    if (linewidth< 1)
                        linewidth = 1;
                    
                    return linewidth;
                }
            }

            public static readonly Color NoRulesColor = Color.FromArgb(142, 140, 136);
            public static readonly Color LinkWithRulesColor = Color.FromArgb(65, 129, 213);
            public static readonly Color TransferWithRulesColor = Color.FromArgb(23, 165, 5);
            
            /// <summary>
            /// Each of these pens is built anew from the current zoom on every access, and the
            /// caller owns the returned Pen.
            /// </summary>
            public static Pen NoRulesPenNotSelected {
                get {
                    return new Pen(NoRulesColor, LineWidthNotSelected);
                }
            }
            public static Pen NoRulesPenSelected {
                get {
                    return new Pen(NoRulesColor, LineWidthSelected);
                }
            }
            public static Pen LinkPenNotSelected {
                get {
                    return new Pen(LinkWithRulesColor, LineWidthNotSelected);
                }
            }
            public static Pen LinkPenSelected {
                get {
                    return new Pen(LinkWithRulesColor, LineWidthSelected);
                }
            }
            public static Pen TransferPenNotSelected {
                get {
                    return new Pen(TransferWithRulesColor, LineWidthNotSelected);
                }
            }
            public static Pen TransferPenSelected {
                get {
                    return new Pen(TransferWithRulesColor, LineWidthSelected);
                }
            }

        }

    }
}
