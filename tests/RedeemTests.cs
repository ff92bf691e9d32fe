/*
 * Redeems brown pickups through the play menu against a ProductServer that runs on a free loopback
 * port for the whole class. Each test checks the popup shown for the server's answer and whether
 * the charge of 10 is kept or refunded in State and PlayerPrefs. One test points Redeem at a fresh
 * free port where no server listens, to reach the failure path.
 */
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using static Play;

public class RedeemTests
{
	static readonly string Server = Address();
	/// <summary>
	/// Declared after Server, whose initializer runs first, because StartServer reads it.
	/// </summary>
	static readonly ProductServer Operator = StartServer();

	static string Address()
	{
		// Port 0 lets the system pick a free port; the listener is stopped so that the server, or
		// nothing at all, can take that port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		return "http://127.0.0.1:" + port + "/";
	}

	static ProductServer StartServer()
	{
		ProductServer server = new ProductServer(Server, "HASH_KEY_PLACEHOLDER");
		server.Start();
		return server;
	}

	/// <summary>Types the number in the play menu's alert, then redeems 10 SMS for 10 brown pickups.</summary>
	static void Redeem(string server, string phone)
	{
		Begin("MainMenu", server);
		// Starting from 40 brown, a kept charge leaves 30 and a refund leaves 40.
		State.BasePickUpBrown = 40;
		Do("click Play", "wait 0.1", "click ShowAlert", "type " + phone, "click GoToRedeemMenu", "wait 0.1");
		Do("click 0001", "wait 0.1", "click SendRequest", "wait 1");
	}

	[Fact]
	public void ARedeemThatTheBalanceCoversSucceedsAndKeepsTheCharge()
	{
		Redeem(Server, "380630000001");
		Assert.True(Obj("SuccessPopup(Clone)"));
		Assert.Equal(30, State.BasePickUpBrown);
		Assert.Equal(30, PlayerPrefs.GetInt("BasePickUpBrown", 0));
	}

	[Fact]
	public void TheSameNumberAgainWaitsAndIsRefunded()
	{
		Redeem(Server, "380930000002");
		Do("click GotoMenu2", "wait 0.1", "click RemoveConfirm", "wait 0.1", "click 0001", "wait 0.1", "click SendRequest", "wait 1");
		Assert.True(Obj("Error03Popup(Clone)"));
		// Redeeming the same number again gives Error03 with the wait message; the balance stays
		// 30, so the first charge is kept and the second returned.
		Assert.Equal("Available in 23s hours", Text("message"));
		Assert.Equal(30, PlayerPrefs.GetInt("BasePickUpBrown", 0));
	}

	[Fact]
	public void AnotherOperatorsNumberIsRefundedAndOffersTheTariffPage()
	{
		Redeem(Server, "380500000003");
		Assert.True(Obj("Error01Popup(Clone)"));
		Assert.Equal(40, PlayerPrefs.GetInt("BasePickUpBrown", 0));
		State.currentLanguage = Language.Russian;
		// SubscribeLife closes the popup and opens the tariff page for the chosen language.
		Do("click GotoMenu2", "wait 0.1", "click SubscribeLife");
		Assert.Null(Obj("GotoMenu2"));
		Assert.Contains("web view opens http://www.operator.example/ru/tariff/", Log.ToString());
	}

	[Fact]
	public void WithTheServerStoppedTheRedeemFailsAndIsRefunded()
	{
		Redeem(Address(), "380730000004");
		Assert.True(Obj("Error02Popup(Clone)"));
		Assert.Equal(40, State.BasePickUpBrown);
	}

	[Fact]
	public void TheSuccessPopUpSavesTheNumberAndOpensTheRingtonePageByLanguage()
	{
		Redeem(Server, "380730000005");
		State.currentLanguage = Language.Ukrainian;
		Do("click GotoMenu2", "wait 0.1", "click Meloring");
		// The success popup's button saves the number to prefs before opening the ringtone page
		// and returning to baseMenu.
		Assert.Equal("380730000005", PlayerPrefs.GetString("phoneNumber", ""));
		Assert.Contains("web view opens https://www.mobile-operator.example/tones/uk/", Log.ToString());
		Assert.True(Obj("baseMenu"));
	}
}
