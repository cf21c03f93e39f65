using UnityEngine;
using System.Collections;
using System.Globalization;

/// <summary>
/// The game's link to its server: it loads the corpses that the server keeps and sends the switches
/// that the hero reaches. url is the server's address, a setting of the scene.
/// </summary>
public class Manager : MonoBehaviour
{
    public static GameObject manager;
    public string url;
    public GameObject corpse;
    void Start()
    {
        manager=gameObject;
    }
    /// <summary>
    /// Places a corpse at each "x,y" line that the server sends, then tells the caller's DisplayText
    /// whether the load worked.
    /// </summary>
    public IEnumerator LoadCorpses(GameObject caller)
    {
        WWW www=new WWW(url+"corpses");
        yield return www;
        if (www.error!=null)
        {
            caller.GetComponent<DisplayText>().GameLoaded(false);
        }
        else
        {
            foreach (string line in www.text.Split('\n'))
            {
                string[] point=line.Trim().Split(',');
                if (point.Length==2)
                {
                    Vector3 position=new Vector3(float.Parse(point[0],CultureInfo.InvariantCulture),float.Parse(point[1],CultureInfo.InvariantCulture),0);
                    Instantiate(corpse,position,corpse.transform.rotation);
                }
            }
            caller.GetComponent<DisplayText>().GameLoaded(true);
        }
    }
    public IEnumerator SaveSwitch(int n)
    {
        WWWForm form=new WWWForm();
        form.AddField("switch",n);
        WWW www=new WWW(url+"switch",form);
        yield return www;
    }
}
