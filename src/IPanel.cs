/// <summary>
/// A panel that PanelManager shows; its Back and Next buttons lead to the panels around it.
/// </summary>
public interface IPanel
{
    void OnBack();
    void OnNext();
}
