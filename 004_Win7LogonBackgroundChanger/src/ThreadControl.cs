/*
 * Holds a stop flag that ImageLoader.run checks before each thumbnail.
 */
namespace Win7LogonBackgroundChanger
{
  public class ThreadControl
  {
    public bool mustStop;
    

    public ThreadControl()
    {
      mustStop = false;
    }
  }
}
