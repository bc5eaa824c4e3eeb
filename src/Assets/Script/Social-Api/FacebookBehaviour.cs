/*
 * Lazily created singleton around the Facebook SDK that starts the SDK once and, depending on game
 * state, shares the score or sends an invite. FacebookLogin picks the action from the state:
 * GAME_OVER posts a feed story, START_MENU sends an app request. If the user is not logged in it
 * logs in first, and LoginCallBack checks the state again and carries out the same action. Both
 * response callbacks parse the reply text with MiniJSON and store it in get_data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;

public class FacebookBehaviour
{
	private static FacebookBehaviour facebookBehaviourInstance = null;

	/// <summary>
	/// The first read creates the instance, and with it starts the SDK; every later read returns
	/// the same object.
	/// </summary>
	public static FacebookBehaviour FacebookBehaviourProperties
	{
		get 
		{
 			if (facebookBehaviourInstance == null)
			{
				facebookBehaviourInstance = new FacebookBehaviour();
			}
			return facebookBehaviourInstance;
		}
	}

	/// <summary>
	/// Holds the raw text of the latest feed or invite response; each callback overwrites it.
	/// </summary>
	private string get_data;

	

	private FacebookBehaviour ()
	{
		// The IsInitialized check keeps FB.Init from running a second time.
		if(!FB.IsInitialized) 
		{
		FB.Init (SetInit, null);
		}
	}

	private void SetInit()
	{
		if(FB.IsLoggedIn)
		{
			Debug.Log("Logado");
		}
	}

	/// <summary>
	/// The state is read when the login finishes, not when it was requested, so a login completed
	/// in any other state does nothing.
	/// </summary>
	private void LoginCallBack(FBResult result)
	{
		if(FB.IsLoggedIn)
		{
			if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER)
			{
				ShareOnFacebook();
			}
			else if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.START_MENU)
			{
				InviteFriend();
			}
		}
	}


	public void FacebookLogin()
	{
		// In any state other than GAME_OVER or START_MENU this method does nothing.
		if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.GAME_OVER)
		{
			if(!FB.IsLoggedIn)
				FB.Login("public_profile,user_friends,email,publish_actions",LoginCallBack);
			else
				ShareOnFacebook();
		}
		else if(GameController.GameControllerProperties.GetCurrentGameState() == GameState.START_MENU)
		{
			if(!FB.IsLoggedIn)
				FB.Login("public_profile,user_friends,email,publish_actions",LoginCallBack);
			else
				InviteFriend();
		}
	}

	private void FeedCallback(FBResult result)
	{
		get_data = result.Text;
		var dict = Facebook.MiniJSON.Json.Deserialize(get_data) as IDictionary;
		if(result != null)
		{
			Debug.Log(result.Text);
			// A reply carrying an id is logged as a successful post; any other parsed reply is
			// logged as not posted.
			if(dict != null && dict["id"] != null)
			{
				Debug.Log("Adiciona");
			}
			else
			{
				Debug.Log("Nao Adiciona");
			}
		}
	}

	private void InviteFriendCallback(FBResult result)
	{
		get_data = result.Text;
		var dict = Facebook.MiniJSON.Json.Deserialize(get_data) as IDictionary;

		if(result != null && dict != null && dict["request"] != null)
		{

		}
	}

	private void ShareOnFacebook()
	{
		// The caption is built from the score stored under the PlayerPrefs key GetScore, so a
		// missing key shows 0.
		string texto = "My Scores: ";
		texto+= PlayerPrefs.GetInt("GetScore").ToString();
		
		FB.Feed(
			linkCaption: texto, 
			link: "http://game.example/share",
			linkName: "Rabbit Fire Adventure Begins",
			linkDescription: "Share your best score",
			picture: "http://images.example/share.png",
			callback: FeedCallback);
	}


	private void InviteFriend()
	{
			// With null filters and no recipient limit, the SDK shows its default friend selector;
			// data and title are sent empty.
			FB.AppRequest(message:"Invite your friends and earn scores!",
		        filters: null,
        		excludeIds: null, 
		        maxRecipients: null, 
		        data: string.Empty, 
		        title: string.Empty, 
		        callback: InviteFriendCallback); 
		
	}

}
