/// <summary>
/// Interface with one callback that receives the index of a clicked button.
/// </summary>
public interface IBottomPanel {
    void OnClickByButton(int buttonIndex);
}
