using System;
using System.Collections.Generic;
using UnityEngine;
using RenvaTra.Applications;

/// <summary>
/// Held by the first scene: creates the session, hands the store catalogue to billing, enters StateBoot
/// and steps the states, the game time and the metronome once a frame.
/// </summary>
public class ApplicationMain : MonoBehaviour
{
	public const string SETTINGS_URL = "stubs/Settings/settings.txt";

	[SerializeField]
	SwagInventory swagInventory;

	[SerializeField]
	List<PurchasableItem> storeItems;

	[SerializeField]
	List<VirtualCurrency> storeCurrencies;

	public ApplicationSession session;
	public ApplicationStateRunner runner;

	void Start()
	{
		Unibiller.Initialise(storeItems, storeCurrencies);
		session = new ApplicationSession() { sheTime = new SheTimeProvider(), swagInventory = swagInventory };
		session.settingsFetcher.Fetch(Environment.GetEnvironmentVariable("SETTINGS_URL") ?? SETTINGS_URL);
		runner = new ApplicationStateRunner(session);
		runner.ChangeState(new StateBoot());
	}

	void Update()
	{
		session.sheTime.Update();
		session.metronomeWorld?.Update();
		runner.Update();
	}
}
