/*
 * Base for alerts; subclasses set a display name and implement running.
 */
namespace Infra.KP.Alerty
{
    public abstract class Alert
    {
        public abstract void Uruchom();

        public string Nazwa { get; protected set; }
    }
}
