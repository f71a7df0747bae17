/*
 * Collection dialog that reveals the diary panel, money labels and category grid once its context
 * is set, asks for confirmation before purchases, and keeps the hard-currency label in step with
 * the player's diamond balance every frame. Purchase requests store the chosen board, open the
 * shared validation window with its price, and route confirmation either to the board's buy-all or
 * to a network unlock of item "02".
 */
using UnityEngine;


public class CollectionRoot : UIDialog
{
	public ShopValidationWindow ValidationWindow;
    public UILabel HardCurrencyLabel;
    public GameObject Feedback;

    private GameObject subPanel;
    private GameObject moneyParent;

    /// <summary>
    /// Last diamond count shown; 0 is treated as not yet shown, so no change feedback appears from
    /// that value.
    /// </summary>
    private int m_lastHardCurrency;

    private CollectionBoard m_board;

    private void Awake()
    {
        subPanel = transform.Find("chgt/PanelDiary").gameObject;
        moneyParent = GameObject.Find("MoneyLabelsParent");
    }

    public void OnEnable()
    {
        UpdateHardCurrencyLabel();
    }

    /// <summary>
    /// Money labels and the panel stay hidden until OnContext.
    /// </summary>
    public override void OnCreate()
    {
        base.OnCreate();

        moneyParent.SetActive(false);

        subPanel.GetComponent<UIPanel>().alpha = 0.0f;
    }

    protected override void OnContext()
    {
        subPanel.GetComponent<UIPanel>().alpha = 1.0f;

        GridCollection grid = subPanel.GetComponentInChildren<GridCollection>();
        grid.ShowCategory();
        grid.NeedUpdate();

        moneyParent.SetActive(true);
    }

    public void PlayShop(CollectionBoard board)
    {
        m_board = board;
		CallForConfirmation();
    }

    /// <summary>
    /// Same window setup as CallForConfirmation, but confirming sends a network unlock for item
    /// "02" with the board's UnlockGatling as callback.
    /// </summary>
    public void SimulateGatlingPopup(CollectionBoard board)
    {
        m_board = board;
        ValidationWindow.gameObject.SetActive(true);
        ValidationWindow.ChangeText(string.Empty, "SCA1");
        ValidationWindow.SetMoneySprite(false);
        ValidationWindow.SetMoneyButton(true);
        ValidationWindow.SetMoneyLabel(m_board.GetPrice(true).ToString());
        ValidationWindow.Validate = AcceptGatlingBuy;
        ValidationWindow.Bump();
    }

    private void AcceptGatlingBuy()
    {
        NetworkWrapper.Instance.UnlockItem("02", m_board.UnlockGatling);
        ValidationWindow.gameObject.SetActive(false);
    }

	public void CallForConfirmation()
	{
		ValidationWindow.gameObject.SetActive(true);
		ValidationWindow.ChangeText(string.Empty, "SCA1");
		ValidationWindow.SetMoneySprite(false);
		ValidationWindow.SetMoneyButton(true);
		ValidationWindow.SetMoneyLabel(m_board.GetPrice(true).ToString());
		ValidationWindow.Validate = AcceptBuy;
        ValidationWindow.Bump();
	}

	private void AcceptBuy()
	{
		m_board.OnBuyAll();
		ValidationWindow.gameObject.SetActive(false);

        UpdateHardCurrencyLabel();
	}

    /// <summary>
    /// When the balance differs from the last shown value, spawns a copy of Feedback with the
    /// signed difference and destroys it after one second: going from 100 to 75 shows "-25", from
    /// 100 to 130 shows "+30". With no player the label is emptied.
    /// </summary>
    public void UpdateHardCurrencyLabel()
    {
        if (GameTools.Player != null)
        {
            if (DataCenter.Instance.itemData.Diamond == m_lastHardCurrency || m_lastHardCurrency == 0)
            {
                HardCurrencyLabel.text = DataCenter.Instance.itemData.Diamond.ToString();
                m_lastHardCurrency = DataCenter.Instance.itemData.Diamond;
            }
            else
            {
                GameObject feedback = Instantiate(Feedback, Feedback.transform.position, Quaternion.identity) as GameObject;
                GenericTool.SetParentNGUI(feedback, Feedback.transform.parent.gameObject);

                int diff = DataCenter.Instance.itemData.Diamond - m_lastHardCurrency;
                string sign = diff < 0 ? string.Empty : "+";
                feedback.GetComponent<UILabel>().text = sign + diff.ToString();
                feedback.SetActive(true);
                Destroy(feedback, 1.0f);

                HardCurrencyLabel.text = DataCenter.Instance.itemData.Diamond.ToString();
                m_lastHardCurrency = DataCenter.Instance.itemData.Diamond;
            }
        }
        else
        {
            HardCurrencyLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// Polls every frame, so balance changes made elsewhere also produce feedback.
    /// </summary>
    public void Update()
    {
        UpdateHardCurrencyLabel();
    }

	/// <summary>
	/// Builds the dialog from its prefab path.
	/// </summary>
	public static CollectionRoot Create()
	{
		return Create<CollectionRoot>("Prefab/Dialog/CollectionDialog");
	}
}
