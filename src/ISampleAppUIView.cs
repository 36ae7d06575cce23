/// <summary>
/// Contract for a UI view that can be loaded, unloaded and refreshed.
/// </summary>
public interface ISampleAppUIView
{
    void LoadView();

    void UnLoadView();

    // Method for updating the UI if needed
    void UpdateUI(bool tf);
}
