/*
 * Runs the hangar menu. It switches between a home view and one view per hangar, keeps the hangar
 * buttons, pages and side colour in step with GameData.current, and charges money for ships,
 * upgrades and abilities. currentID holds the selected hangar, and -10 stands for the home view.
 * Hangar IDs start at 1 and index hangarButtons at ID-1. OnHangarClick changes the selection, and
 * every purchase method acts on the current currentID and then refreshes the page it affects.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class UIHangarManager : MonoBehaviour {

	public HangarButton[] hangarButtons;
	public HangarButton homeHangar;

	public HangarTab shipTab;
	public HangarTab upgradeTab;

	public PageShips pageShips;
	public PageUpgrades pageUpgrades;

	public Image sideImage;

	private Transform rotateTransform;

	/// <summary>
	/// -1 until Start runs, -10 while the home view is shown, otherwise the 1-based ID of the
	/// selected hangar.
	/// </summary>
	private int currentID = -1;

	public GameObject[] forceAwake;
	public GameObject[] hideFields;
	public GameObject[] homeFields;

	public GameObject unlockHangar;

	[Space(6)]
	public PageAbility earthShield;
	public PageAbility instantRebuild;
	public PageAbility moonCannon;

	[Space(6)]
	public PageItemUpgrade hullItem;
	public PageItemUpgrade damageItem;
	public PageItemUpgrade rebuildItem;

	public GoogleAnalyticsV3 googleAnalytics;

	void Awake(){
		// Each object in forceAwake is activated during Awake, which runs before this component's
		// Start.
		for(int i=0;i<forceAwake.Length;i++){
			forceAwake[i].SetActive(true);
		}
	}

	void Start () {
		// Setting -10 before ChangeToMain means the first click on a hangar passes the check in
		// OnHangarClick and swaps in the hangar layout.
		currentID = -10;
		ChangeToMain();
		GetShapes();
	}

	private void GetShapes(){
		for(int i=0;i<hangarButtons.Length;i++){
			// Buttons are 0-based and hangar IDs are 1-based, so button i shows hangar i+1.
			hangarButtons[i].SetHangarImage(GameData.current.GetHangarState(i+1));
			hangarButtons[i].SetNumber(GameData.current.GetCraftAmount(i+1));
		}

		sideImage.color = homeHangar.hangarColor;
	}

	void Update () {
		if(rotateTransform == null) return;

		// Spins the selected image about the z axis at 30 degrees per second; the negative sign
		// makes the turn clockwise.
		rotateTransform.Rotate(Vector3.forward,-30*Time.deltaTime);
	}

	public void OnHangarClick(int ID){
		SoundManager.instance.PlayFx("click",0.35f);

		// The field layout is swapped only when leaving the home view; moving from one hangar to
		// another keeps the hangar layout.
		if(currentID == -10 && ID != -10){
			ChangeToHangar();
		}

		if(ID == -10){
			ChangeToMain();
			unlockHangar.SetActive(false);
		}
		else{
			// The unlock panel shows only while the stored state is 0; UnlockHangar later writes
			// 1.
			unlockHangar.SetActive(GameData.current.GetHangarState(ID) == 0);

			ChangeContent(ID);
			ChangeRotateItem(ID);
		}

		currentID = ID;
	}

	private void ChangeRotateItem(int ID){
		if(rotateTransform != null){
			// Resets the previous image's angle so it is not left frozen part way through a turn.
			rotateTransform.eulerAngles = Vector3.zero;
			rotateTransform = null;
		}

		// For example, ID 3 selects hangarButtons[2]. IDs that are neither positive nor -10 leave
		// nothing spinning.
		if(ID > 0){
			ID--;
			rotateTransform = hangarButtons[ID].transform.FindChild("Image");

		}
		else if(ID == -10){
			rotateTransform = homeHangar.transform.FindChild("Image");
		}
	}

	public void ChangeTab(string n){
		if(n == "SHIPS"){
			shipTab.ChangeTab();
		}
		else if(n == "UPGRADE"){
			upgradeTab.ChangeTab();
		}
	}

	private void ChangeContent(int ID){
		pageShips.UpdateItems(ID);
		pageUpgrades.UpdateItems(ID);

		// ID must be 1 or more here, because it indexes hangarButtons at ID-1.
		sideImage.color = hangarButtons[ID-1].hangarColor;

		shipTab.ChangeTab();
	}

	private void ChangeToMain(){
		for(int i=0;i<hideFields.Length;i++){
			hideFields[i].SetActive(false);
		}

		for(int i=0;i<homeFields.Length;i++){
			homeFields[i].SetActive(true);
		}

		// Returning home re-applies every ability already bought.
		CheckAbilities();

		ChangeRotateItem(-10);
		sideImage.color = homeHangar.hangarColor;
	}

	private void ChangeToHangar(){
		for(int i=0;i<hideFields.Length;i++){
			hideFields[i].SetActive(true);
		}

		for(int i=0;i<homeFields.Length;i++){
			homeFields[i].SetActive(false);
		}
	}

	private void CheckAbilities(){
		if(GameData.current.GetEarthShieldState() == 1){
			earthShield.DoBought();
		}

		if(GameData.current.GetInstantRebuildState() == 1){
			instantRebuild.DoBought();
		}

		if(GameData.current.GetEarthMoonCannonState() == 1){
			moonCannon.DoBought();
		}
	}

	public void SwitchHangarState(int shipState){
		// Expects currentID to be a hangar ID of 1 or more, since the call below indexes
		// hangarButtons at currentID-1.
		GameData.current.SetHangarState(currentID,shipState);
		pageShips.Select(shipState);

		hangarButtons[currentID-1].SetHangarImage(shipState);

		SetHangarNumber();
	}

	private void SetHangarNumber(){
		hangarButtons[currentID-1].SetNumber(GameData.current.GetCraftAmount(currentID));
	}

	#region Pay Functions

	public void UnlockHangar(){
		// Unlocking needs a selected hangar, so the home view does nothing.
		if(currentID == -10) return;

		unlockHangar.SetActive(false);

		// SetMoney is passed a negative price. Unlocking costs 700 and grants 2 fighters.
		GameData.current.SetMoney(-700);
		GameData.current.AddFighter(currentID,2);
		GameData.current.SetHangarState(currentID,1);

		pageShips.UpdateItems(currentID);
		SetHangarNumber();
	}

	public void UnlockBomber(){
		GameData.current.SetMoney(-1000);
		GameData.current.AddBomber(currentID);
		pageShips.UpdateItems(currentID);
	}

	public void UnlockDefender(){
		GameData.current.SetMoney(-1300);
		GameData.current.AddDefender(currentID);
		pageShips.UpdateItems(currentID);
	}

	public void BuyFighter(){
		GameData.current.SetMoney(-800);
		GameData.current.AddFighter(currentID,1);
		pageShips.UpdateItems(currentID);
		SetHangarNumber();
	}

	public void BuyBomber(){
		GameData.current.SetMoney(-900);
		GameData.current.AddBomber(currentID);
		pageShips.UpdateItems(currentID);
		SetHangarNumber();
	}

	public void BuyDefender(){
		GameData.current.SetMoney(-1000);
		GameData.current.AddDefender(currentID);
		pageShips.UpdateItems(currentID);
		SetHangarNumber();
	}

	#region Upgrades

	public void BuyImprovedHull(){
		// The cost is read before the level rises, so the amount charged is the price for the
		// current level; UpdateStats then shows the next level.
		GameData.current.SetMoney(hullItem.GetCost()*-1);
		GameData.current.IncreaseHullLevel(currentID);

		hullItem.UpdateStats(currentID);
	}

	public void BuyImprovedDamage(){
		GameData.current.SetMoney(damageItem.GetCost()*-1);
		GameData.current.IncreaseDamageLevel(currentID);

		damageItem.UpdateStats(currentID);
	}

	public void BuyRebuildSpeed(){
		GameData.current.SetMoney(rebuildItem.GetCost()*-1);
		GameData.current.IncreaseRebuildLevel(currentID);

		rebuildItem.UpdateStats(currentID);
	}

	#endregion

	#region Abilities

	public void BuyEarthShield(){
		// CheckAbilities below re-reads all three stored ability states and marks as bought each
		// one whose state equals 1. The event then records heighestSuccesLevel.
		GameData.current.SetEarthShield();
		GameData.current.SetMoney(earthShield.cost*-1);

		CheckAbilities();

		googleAnalytics.LogEvent("Abilities","Earth Shield","Level",GameData.current.heighestSuccesLevel);
	}

	public void BuyInstantRebuild(){
		GameData.current.SetInstantRebuild();
		GameData.current.SetMoney(instantRebuild.cost*-1);

		CheckAbilities();

		googleAnalytics.LogEvent("Abilities","Instant Rebuild","Level",GameData.current.heighestSuccesLevel);
	}

	public void BuyMoonCannon(){
		GameData.current.SetMoonCannon();
		GameData.current.SetMoney(moonCannon.cost*-1);

		CheckAbilities();

		googleAnalytics.LogEvent("Abilities","Moon Cannon","Level",GameData.current.heighestSuccesLevel);
	}

	#endregion

	#endregion

}
