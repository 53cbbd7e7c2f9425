/*
 * Abstract base for command protocols; its default Execute only logs that the protocol is not
 * initialized and returns an empty string.
 */
namespace Valdelio.Poses
{
    public abstract class PosCmdProtocol
    {
        protected string packet;
        protected abstract string Command();

        public virtual string Execute(string pack)
        {
            Logger.Log(Logger.MIdPoses, Logger.Level.Info, "Protocol not initialized");
            return string.Empty;
        }

        protected PosCmdProtocol() { }
    }
}
