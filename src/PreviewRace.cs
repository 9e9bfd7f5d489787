/*
 * Fills and shows race previews on MapModel events. The single-race panel shows progress and a
 * reputation reward. The career panel shows reputation and soft rewards and three opponent faces
 * for a stage. ClosePreview hides both panels.
 */
using Syverix;
using UnityEngine;
using UnityEngine.UI;
public class PreviewRace : MonoBehaviour
{
	[SerializeField] private GameObject m_singleRacePanel;
	[SerializeField] private Text m_singleRaceProgress;
	[SerializeField] private Text m_singleReputationReward;
	[SerializeField] private Image m_singleProgressBar;

	[SerializeField] private GameObject m_careerRacePanel;
	[SerializeField] private Text m_careerReputationReward;
	[SerializeField] private Text m_careerSoftReward;
	[SerializeField] private Transform m_enemyFaces;

	private const int NUMBER_OF_ENEMIES_ON_STAGE = 3;
	private const float SCALE_FOR_CURRENT_ENEMY = 1.2f;

	private void OnEnable()
	{
		MapModel.ShowSingleRacePreviewEvent += ShowSinglePreview;
		MapModel.ShowCareerRacePreviewEvent += ShowCareerPreview;
		MapModel.CloseRacePreviewEvent += ClosePreview;

	} 

	private void OnDisable()
	{
		MapModel.ShowSingleRacePreviewEvent -= ShowSinglePreview;
		MapModel.ShowCareerRacePreviewEvent -= ShowCareerPreview;
		MapModel.CloseRacePreviewEvent -= ClosePreview;
	}

	private void ShowSinglePreview(Reward reward, int numberOfStage, int currentRaceNumber, int maxRaceNumber, int numberOfZone)
	{
		m_singleRacePanel.SetActive(true);
		m_singleRaceProgress.text = currentRaceNumber + "/" + maxRaceNumber;
		m_singleReputationReward.text = reward.ValueReputation.ToString();
		// The float cast avoids integer division, so 2 of 5 races gives 0.4.
		m_singleProgressBar.fillAmount = (float)currentRaceNumber/maxRaceNumber;
	}

	private void ShowCareerPreview(Reward reward,int numberOfEnemy, int numberOfStage)
	{
		m_careerRacePanel.SetActive(true);
		m_careerReputationReward.text = reward.ValueReputation.ToString();
		m_careerSoftReward.text = reward.ValueSoftCurrency.ToString();
		// Loops over the first three children of m_enemyFaces. The current opponent is enlarged to
		// 1.2 and its rank image (child 2) is hidden.
		for (int i = 0; i < NUMBER_OF_ENEMIES_ON_STAGE; i++)
		{
			bool isActiveRankImage = true;
			// Every face is set back to its normal size first, so only the current opponent is enlarged.
			m_enemyFaces.GetChild(i).localScale = Vector3.one;
			if (i == numberOfEnemy)
			{
				isActiveRankImage = false;
				m_enemyFaces.GetChild(i).localScale = new Vector3(SCALE_FOR_CURRENT_ENEMY, SCALE_FOR_CURRENT_ENEMY, 1f);
			}
			m_enemyFaces.GetChild(i).GetChild(2).gameObject.SetActive(isActiveRankImage);
			// When the third opponent is current, the second one's rank badge shows its alternate
			// child image, and its first image otherwise.
			if (i == 1)
			{
				m_enemyFaces.GetChild(i).GetChild(2).GetChild(1).gameObject.SetActive(numberOfEnemy == 2);
				m_enemyFaces.GetChild(i).GetChild(2).GetChild(0).gameObject.SetActive(numberOfEnemy != 2);	
			}

			// Faces are numbered across stages. For example, stage 2, slot 1 gives face 7, and the
			// sprite is fetched by the name "7".
			int numberOfFace = numberOfStage * NUMBER_OF_ENEMIES_ON_STAGE + i;
			m_enemyFaces.GetChild(i).GetChild(1).GetChild(0).GetComponent<Image>().sprite = ResourcesManager.Instance.GetFaceSpriteByName(numberOfFace.ToString());
		}
	}

	private void ClosePreview()
	{
		// Both panels are hidden, whichever one is open.
		m_singleRacePanel.SetActive(false);
		m_careerRacePanel.SetActive(false);
	}

	
}
