using UnityEngine;
using System.Collections;

public class wwwTest : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
        // Posts three fixed fields once at startup.
        WWWForm form = new WWWForm();
        form.AddField("name", "sample");
        form.AddField("email", "test@mail.example");
        form.AddField("uid", "11111");

        WWW w2 = new WWW("http://203.0.113.10/service/service.php", form);
        // Waits until the request finishes, then logs the reply body.
        yield return w2;
        Debug.Log(w2.text);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
