/// <summary>
/// Contract for objects that react to enable, disable, pause and delete animation commands.
/// </summary>
public interface IAnimationDelegate
{
   void Enabled();
   void Disabled();
   void Pause();
   void Delete();
}
