// The debug screens, one scene each: the Facebook, Heyzap and Twitter test buttons.
using UnityEngine;

static class DebugScenes
{
	public static void Register()
	{
		Engine.RegisterScene("FbTest", () =>
		{
			// FbFunctions looks its object up as "GeneralScript", as in the game.
			GameObject go = new GameObject("GeneralScript");
			go.AddComponent<FbFunctions>().showDebugText = true;
			FbTestClass test = go.AddComponent<FbTestClass>();
			test.all = Build.Obj("Pictures", null);
			test.userPicture = Build.Obj("UserPicture", test.all).AddComponent<MeshRenderer>();
			test.friendsPictures = new MeshRenderer[3];
			for (int i = 0; i < 3; i++) test.friendsPictures[i] = Build.Obj("FriendPicture" + (i + 1), test.all).AddComponent<MeshRenderer>();
		});
		Engine.RegisterScene("HeyzapTest", () => new GameObject("Heyzaptest").AddComponent<Heyzaptest>().heyZapId = "heyzap-test");
		Engine.RegisterScene("TwitterTest", () => new GameObject("TwitterSNSTest").AddComponent<TwitterSNSTest>());
	}
}
