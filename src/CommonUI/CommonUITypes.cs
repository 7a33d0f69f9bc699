/*
 * Declares the alert window's OK and cancel callbacks and a pool of FairyGUI objects fetched by
 * URL.
 */
namespace CommonUI
{
    public delegate void AlertWindowCancelEvent();
    public delegate void AlertWindowOkEvent();

    public interface IObjectPool
    {
        FairyGUI.GObject GetFromPool(string url);
        void ReturnToPool(FairyGUI.GObject obj);
    }
}
