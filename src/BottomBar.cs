using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Horizontal bar of equally wide buttons. A button that drifts more than half the row away from
/// the center is shifted by the full row width to the other side, so the row loops. After a drag or
/// a click, the content panel eases until the target button sits in the center slot.
/// </summary>
public class BottomBar : MonoBehaviour
{
    [SerializeField]
    private RectTransform m_contentPanel;

    [SerializeField]
    private RectTransform m_center;

    [SerializeField]
    private GameObject m_buttonPrefab;

    [SerializeField]
    private GameObject m_screenController;

    //The main canvas of the scene, we need its resolution and size of RectTransform to calculate the point which belongs to the "center of the screen"
    [SerializeField]
    private Canvas m_canvas;

    //This is bottom panel
    private IBottomPanel m_bottomPanel;

    //Instantiated buttons
    private RectTransform[] m_listOfButtons;

    //Number of buttons
    private int m_numberOfButtons;

    //Number of button visible on screen
    private int m_numberOfButtonsOnScreen;

    //Button width
    private float m_buttonWidth;

    //Indicates if we are dragging the panel right now
    private bool m_dragging;

    //Indicates if the panel should be centered on the closest button
    private bool m_isLerping;

    //The array of distances from the center of each button
    private float[] m_distance;

    //The array of positions of each button from the center of the screen
    private float[] m_buttonPositionsFromCenter;

    //The number of the target button
    private int m_numberOfTargetButton;

    //The variable that stores info whether or not the button should be taken as target
    private bool m_targetNearestButton;

    //The lerping speed
    private float m_lerpSpeed = 10f;

    //The smallest lerping movement
    private float m_lerpingAccuracy = 0.001f;

    //The number of styles button
    private int NUMBER_OF_STYLE_BUTTON = 3;

    //Event that indicates thath we've finished dragging of panel
    public static event BottomBarDelegate EndDragEvent;

    public delegate void BottomBarDelegate();

    void Start()
    {
        //We are getting the bottom panel controller from the screen controller
        m_bottomPanel = m_screenController.GetComponent<IBottomPanel>();
    }

    /// <summary>
    /// Every step reads the arrays that CreateButtons fills.
    /// </summary>
    private void Update()
    {
        // Order matters: CheckExtremeElements compares against positions saved in the previous
        // frame, and only then does UpdateDistances refresh them for CheckLerping.
        CheckExtremeElements();
        UpdateDistances();
        CheckLerping();
    }

    //Creates buttons, saves them in the list
    public RectTransform[] CreateButtons(int numberOfButtons, int numberOfButtonsOnScreen, bool isUpgrade)
    {
        m_numberOfButtons = numberOfButtons;
        m_numberOfButtonsOnScreen = numberOfButtonsOnScreen;

        Vector2 referenceResolution = m_canvas.GetComponent<CanvasScaler>().referenceResolution;
        float canvasWidthScale = m_canvas.GetComponent<RectTransform>().sizeDelta.x / referenceResolution.x;
        // This reduces to canvas width divided by the buttons on screen, e.g. a width of 1080 with
        // 3 on screen gives 360.
        m_buttonWidth = canvasWidthScale * (referenceResolution.x / m_numberOfButtonsOnScreen);

        //Looping through the elements and instantiating them at the needed positions
        m_listOfButtons = new RectTransform[m_numberOfButtons];
        for (int i = 0; i < m_numberOfButtons; i++)
        {
            //Instantiating the GameObject and setting its position in the hierarchy
            GameObject newButton = Instantiate(m_buttonPrefab, m_contentPanel);

            //Calculating the position of the button from the upper left screen corner
            RectTransform rectTransform = newButton.GetComponent<RectTransform>();
            // Buttons are laid out left to right from 0, one width apart. A height delta of 0
            // keeps the height equal to the anchor span.
            rectTransform.anchoredPosition = new Vector2(i * m_buttonWidth, 0);
            rectTransform.sizeDelta = new Vector2(m_buttonWidth , 0);

            m_listOfButtons[i] = rectTransform;
        }

        //Setting the distances array and adding a listener to each button
        SetDistances();
        // Upgrade buttons only pass the index to the panel; shop buttons also re-center the bar on
        // the clicked button.
        UnityEngine.Events.UnityAction<int> action;
        if(isUpgrade)
        {
            action = GoToButtonUpgrade;
        } else
        {
            action = GoToButtonShop;
        }
        AddButtonsListener(action);

        // Start easing at once so the panel settles on the current target, which is button 0
        // unless a target was set earlier.
        m_isLerping = true;

        return m_listOfButtons;
    }

    //Event handler(Begin drag)
    public void BeginDrag()
    {
        m_dragging = true;
        // Set while dragging so CheckExtremeElements keeps wrapping buttons; CheckLerping does not
        // move the panel until the drag ends.
        m_isLerping = true;
    }

    //Event handler(End drag)
    public void EndDrag()
    {
        m_dragging = false;
        m_isLerping = true;
        // The next CheckLerping picks the button nearest the center as the target.
        m_targetNearestButton = true;
        if (EndDragEvent != null)
        {
            EndDragEvent();
            
        }
    }

    //Event handler(Go to button upgrade)
    public void GoToButtonUpgrade(int buttonIndex)
    {
        m_bottomPanel.OnClickByButton(buttonIndex);
    }

    public void GoToButtonShop(int buttonIndex)
    {
        // A click sets an explicit target and turns off nearest-button selection, so easing heads
        // for the clicked button.
        m_numberOfTargetButton = buttonIndex;
        m_isLerping = true;
        m_dragging = false;
        m_targetNearestButton = false;
        m_bottomPanel.OnClickByButton(buttonIndex);
    }

    //Adding an action to button click event (like in the editor)
    private void AddButtonsListener(UnityEngine.Events.UnityAction<int> action)
    {
        for (int i = 0; i < m_numberOfButtons; i++)
        {
            // A per-iteration copy gives each listener its own index; the for-loop variable is
            // shared, so capturing it would make every listener see the final value.
            int buttonIndex = i;
            m_listOfButtons[buttonIndex].GetComponent<Button>().onClick.AddListener(delegate { action(buttonIndex); });
            m_listOfButtons[i].GetComponentInChildren<Text>().text = i.ToString();
        }
    }

    //Setting sizes of arrays of distances
    private void SetDistances()
    {
        m_distance = new float[m_numberOfButtons];
        m_buttonPositionsFromCenter = new float[m_numberOfButtons];
    }

    //Updates the array of distances from center for each button
    private void UpdateDistances()
    {
        for (int i = 0; i < m_numberOfButtons; i++)
        {
            // This converts world x into button units, offset so that 0 is the center slot. Note
            // that on-screen / 2 uses integer division. Example: width 1080, 3 on screen, button
            // width 360, x 540 gives 540/360*360 - 360 = 180.
            m_buttonPositionsFromCenter[i] =
                m_listOfButtons[i].position.x / ((float)Screen.width / (float)m_numberOfButtonsOnScreen) * m_buttonWidth
                - (m_buttonWidth * (m_numberOfButtonsOnScreen / 2));
            m_distance[i] = Mathf.Abs(m_buttonPositionsFromCenter[i]);
        }
    }

    //Checking if we are either at the beginning or at the end of our list
    private void CheckExtremeElements()
    {
        //We need to check our buttons only if we use our BottomBar to slide in the choosen button
        if (m_dragging || m_isLerping)
        {
            // This applies the UpdateDistances formula to button 0's current position. The array
            // still holds last frame's values, so the comparison shows which way the row moved.
            float leftEdgeXposition = (m_listOfButtons[0].position.x / ((float)Screen.width / (float)m_numberOfButtonsOnScreen) - (m_numberOfButtonsOnScreen / 2)) * m_buttonWidth; ;

            //Checking if we're at the start of the list
            if (m_buttonPositionsFromCenter[0] > leftEdgeXposition)
            {
                // The row moved left, so only the leftmost button can need wrapping.
                FindCheckSwitchToEdgeByDistance(Mathf.Min(m_buttonPositionsFromCenter));
            }
            //Checking if we're at the end of the list
            else if (m_buttonPositionsFromCenter[0] < leftEdgeXposition)
            {
                FindCheckSwitchToEdgeByDistance(Mathf.Max(m_buttonPositionsFromCenter));
            }
            //So the list is NOT short, we have at least 4 buttons and every element is at its place 
            else
            {
                // No movement was seen, so both ends are checked.
                FindCheckSwitchToEdgeByDistance(Mathf.Max(m_buttonPositionsFromCenter));
                FindCheckSwitchToEdgeByDistance(Mathf.Min(m_buttonPositionsFromCenter));
            }
        }
    }

    //Checking if we need to lerp our contentPanel
    private void CheckLerping()
    {
        //We need to lerp our content panel only if we're not using the panel(otherwise we've also just triggered lerp method by hand)
        if (m_isLerping)
        {


            //This block is needed to center the nearest button
            if (m_targetNearestButton)
            {
                DefineNearestButtonAsTarget();
            }


            //Lerping assunchronously
            if (!m_dragging)
            {
                // Subtracting on-screen / 2 widths puts the target in the center slot. For
                // example, anchored x 720 with width 360 and 3 on screen gives 360.
                LerpToButton(m_listOfButtons[m_numberOfTargetButton].anchoredPosition.x - m_buttonWidth * (m_numberOfButtonsOnScreen / 2));
            }
        }
    }

    //Finding the elements that is closest to the edge of the screen and checking if we need to switch it to another edge
    private void FindCheckSwitchToEdgeByDistance(float distance)
    {
        for (int i = 0; i < m_listOfButtons.Length; i++)
        {
            // Exact equality holds because the value came from this same array through Min or Max.
            // Every tied button is checked.
            if (distance == m_buttonPositionsFromCenter[i])
            {
                CheckSwitchToEdge(i);
            }
        }
    }

    //Checking if we need to switch positions of our element
    private void CheckSwitchToEdge(int index)
    {
        //If the distance is more than half of the screen we should switch this element to another edge
        if (m_buttonPositionsFromCenter[index] > m_buttonWidth * (m_numberOfButtons / 2))
        {
            //We are near the right edge, so we're switching it to the beginning of the list
            SwitchToEdge(index, true);
        }
        //If the distance is lesser than half of the screen we should switch this element to another edge
        else if (m_buttonPositionsFromCenter[index] < -m_buttonWidth * (m_numberOfButtons / 2) + 1)
        {
            //We are near the left edge, so we're switching it to the end of the list
            SwitchToEdge(index, false);
        }
    }

    //Switching positions of our element
    private void SwitchToEdge(int buttonIndex, bool toEnd)
    {
        float x = m_listOfButtons[buttonIndex].anchoredPosition.x;
        float y = m_listOfButtons[buttonIndex].anchoredPosition.y;

        //Calculating the shift range(in pixels) that we want to achieve
        float offset = m_listOfButtons.Length * m_buttonWidth;
        // true shifts the button left by the whole row and false shifts it right; 5 buttons of
        // width 360 move 1800.
        offset *= toEnd ? -1 : 1;

        //Switching the position
        Vector2 newPosition = new Vector2(x + offset, y);

        //Applying the new position we have changed
        m_listOfButtons[buttonIndex].anchoredPosition = newPosition;
    }

    //Centering the panel on the given position
    private void LerpToButton(float position)
    {
        // The panel moves opposite to the content offset. Lerp with t = deltaTime * 10 closes that
        // share of the gap each frame, and Mathf.Lerp clamps t at 1 when a frame exceeds 0.1 s.
        position = -position;

        //Calcutaling the new position of a panel according to of our lerping speed
        float newX = Mathf.Lerp(m_contentPanel.anchoredPosition.x, position, Time.deltaTime * m_lerpSpeed);
        Vector2 newPosition = new Vector2(newX, m_contentPanel.anchoredPosition.y);

        //Setting the new position
        m_contentPanel.anchoredPosition = newPosition;

        //Stoppping lerping every time we're at the point which is close enough to our target
        if (Mathf.Abs(m_contentPanel.anchoredPosition.x - position) < m_lerpingAccuracy)
        {
            // Easing never lands exactly on the target, so it stops within 0.001 units.
            m_isLerping = false;
        }
    }

    //Defining a button which is currently closest to the center
    private void DefineNearestButtonAsTarget()
    {
        // On equal distances the highest index wins. GoToButtonShop then clears
        // m_targetNearestButton, so this runs once per released drag and also reports the index to
        // the panel.
        float minDistance = Mathf.Min(m_distance);
        for (int i = 0; i < m_listOfButtons.Length; i++)
        {
            if (minDistance == m_distance[i] && m_numberOfTargetButton != i)
            {
                m_numberOfTargetButton = i;
            }
        }
        GoToButtonShop(m_numberOfTargetButton);
    }
}
