/// <summary>
/// Keeps the index of the screen on show and announces screen changes through static events. When
/// asked to switch to the screen already shown, CloseCurrentScreen does nothing and returns false.
/// Otherwise it raises CloseScreenEvent with the old and new indices and then stores the new one. A
/// following OpenCurrentScreen therefore raises OpenScreenEvent for the screen just switched to.
/// </summary>
public class ScreenModel
{
    public delegate void ActionNextScreen(int currentScreenIndex, int nextScreenIndex);
    public static event ActionNextScreen CloseScreenEvent;

    public delegate void ActionScreen(int currentScreenIndex);
    public static event ActionScreen OpenScreenEvent;

    public delegate void EndAnimationMenuDelegate(int currentScreenIndex);
    public static event EndAnimationMenuDelegate EndAnimationMenuEvent;

    private int m_currentScreenIndex;

    public ScreenModel(ScreenIndex screenIndex = ScreenIndex.Main)
    {
        m_currentScreenIndex = (int)screenIndex;
    }

    public bool CloseCurrentScreen(int nextScreenIndex)
    {
        if (nextScreenIndex == m_currentScreenIndex)
            return false;
        // This is raised before the index changes, so handlers still receive the outgoing screen.
        CloseScreenEvent(m_currentScreenIndex, nextScreenIndex);
        ChangeCurrentScreen(nextScreenIndex);
        return true;
    }

    public void OpenCurrentScreen()
    {
        OpenScreenEvent(m_currentScreenIndex);
    }

    public void EndAnimationMenu()
    {
        if (EndAnimationMenuEvent != null)
        {
            EndAnimationMenuEvent(m_currentScreenIndex);
        }
    }

    private void ChangeCurrentScreen(int nextScreenIndex)
    {
        m_currentScreenIndex = nextScreenIndex;
    }
}
