/*
 * A single instance, created on first use, keeps the user's details and counters in fields.
 * RetriveData and SaveUserData copy each of those fields to and from PlayerPrefs under its own GC_
 * key. SetSessionKey, SetName, SetGCLoginName and SetScore replace a value. The Set methods for
 * currency, spent currency, tally score, minutes and dollars add to the value instead.
 * ResetCurrency, ResetSpentCurrency and ResetTally set those counters back to zero.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The common board's user: the details the server sent at sign-in and the counters not yet sent to it. The
/// counters add up until the call that sends them resets them. RetriveData reads all of it from PlayerPrefs and
/// SaveUserData writes it back; isLoggedIn, skipLogin and termsAccepted last only while the game runs.
/// </summary>
public class GCUserDetails
{
	/// <summary>
	/// Created on the first GetInstance call with empty defaults; the stored values appear only
	/// after RetriveData.
	/// </summary>
	static GCUserDetails m_instance;

	public bool isLoggedIn;
	public bool skipLogin;
	public bool termsAccepted;
	public string gcPoints = "0";
	public string userMailId = string.Empty;
	public string userAvtar = string.Empty;
	public Dictionary<string, string> inAppDetails = new Dictionary<string, string>();

	string m_sessionKey = string.Empty;
	string m_name = string.Empty;
	string m_gcLoginName = string.Empty;
	int m_score;
	int m_currency;
	int m_currencySpent;
	int m_tallyScore;
	float m_minutes;
	float m_dollars;

	public static GCUserDetails GetInstance()
	{
		if (m_instance == null)
		{
			m_instance = new GCUserDetails();
		}
		return m_instance;
	}

	public void RetriveData()
	{
		// Keys not yet saved read as the defaults given: empty strings, "0" for points and zero
		// for the numbers.
		m_sessionKey = PlayerPrefs.GetString("GC_SessionKey", string.Empty);
		m_name = PlayerPrefs.GetString("GC_Name", string.Empty);
		m_gcLoginName = PlayerPrefs.GetString("GC_LoginName", string.Empty);
		userMailId = PlayerPrefs.GetString("GC_MailId", string.Empty);
		userAvtar = PlayerPrefs.GetString("GC_Avatar", string.Empty);
		// Points are stored as a string, unlike the other numbers.
		gcPoints = PlayerPrefs.GetString("GC_Points", "0");
		m_score = PlayerPrefs.GetInt("GC_Score", 0);
		m_currency = PlayerPrefs.GetInt("GC_Currency", 0);
		m_currencySpent = PlayerPrefs.GetInt("GC_CurrencySpent", 0);
		m_tallyScore = PlayerPrefs.GetInt("GC_TallyScore", 0);
		m_minutes = PlayerPrefs.GetFloat("GC_Minutes", 0);
		m_dollars = PlayerPrefs.GetFloat("GC_Dollars", 0);
	}

	public void SaveUserData()
	{
		PlayerPrefs.SetString("GC_SessionKey", m_sessionKey);
		PlayerPrefs.SetString("GC_Name", m_name);
		PlayerPrefs.SetString("GC_LoginName", m_gcLoginName);
		PlayerPrefs.SetString("GC_MailId", userMailId);
		PlayerPrefs.SetString("GC_Avatar", userAvtar);
		PlayerPrefs.SetString("GC_Points", gcPoints);
		PlayerPrefs.SetInt("GC_Score", m_score);
		PlayerPrefs.SetInt("GC_Currency", m_currency);
		PlayerPrefs.SetInt("GC_CurrencySpent", m_currencySpent);
		PlayerPrefs.SetInt("GC_TallyScore", m_tallyScore);
		PlayerPrefs.SetFloat("GC_Minutes", m_minutes);
		PlayerPrefs.SetFloat("GC_Dollars", m_dollars);
		// Writes the changed preferences to disk now rather than at quit.
		PlayerPrefs.Save();
	}

	public string GetSessionKey()
	{
		return m_sessionKey;
	}

	public void SetSessionKey(string sessionKey)
	{
		m_sessionKey = sessionKey;
	}

	public string GetName()
	{
		return m_name;
	}

	public void SetName(string name)
	{
		m_name = name;
	}

	public string GetGCLoginName()
	{
		return m_gcLoginName;
	}

	public void SetGCLoginName(string gcLoginName)
	{
		m_gcLoginName = gcLoginName;
	}

	public int GetScore()
	{
		return m_score;
	}

	public void SetScore(int score)
	{
		// Replaces the score, unlike the counters below.
		m_score = score;
	}

	public int GetGameCurrency()
	{
		return m_currency;
	}

	public void SetCurrency(int currency)
	{
		// Adds rather than sets: SetCurrency(5) twice from 0 gives 10, and a negative amount
		// lowers the total.
		m_currency += currency;
	}

	public void ResetCurrency()
	{
		m_currency = 0;
	}

	public int GetCurrencySpent()
	{
		return m_currencySpent;
	}

	public void SetCurrencySpent(int currency)
	{
		m_currencySpent += currency;
	}

	public void ResetSpentCurrency()
	{
		m_currencySpent = 0;
	}

	public int GetTallyScore()
	{
		return m_tallyScore;
	}

	public void SetTallyScore(int tallyScore)
	{
		m_tallyScore += tallyScore;
	}

	public float GetMinutes()
	{
		return m_minutes;
	}

	public void SetMinutesSpent(float minutes)
	{
		// Minutes add up as a float across calls until ResetTally.
		m_minutes += minutes;
	}

	public float GetDollars()
	{
		return m_dollars;
	}

	public void SetDollars(float dollars)
	{
		m_dollars += dollars;
	}

	/// <summary>
	/// Clears the tally, minutes and dollars but leaves both currency counters as they are.
	/// </summary>
	public void ResetTally()
	{
		m_tallyScore = 0;
		m_minutes = 0;
		m_dollars = 0;
	}
}
