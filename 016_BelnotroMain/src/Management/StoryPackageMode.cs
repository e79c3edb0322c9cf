/*
 * Lists the modes a story package can take; Fly is zero, the default.
 */
namespace Belnotro.Main.Management
{
  public enum StoryPackageMode { Fly, Video, WebPresentation, ELearningCourse, PreviewDirectory, PreviewMemory }
}
