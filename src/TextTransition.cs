/*
 * Types the fixed string s into _text one character every letterPause seconds, starting when the
 * object starts. Characters are appended, so any existing text stays in front.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;





public class TextTransition : MonoBehaviour

{

    public Text _text;

    AudioClip sound;

    string s = "asasdasdasdsadsa";

    public float letterPause = 0.2f;

    // Use this for initialization

    void Start()

    {

        StartCoroutine(StartTransition());

    }



    IEnumerator StartTransition()

    {

        foreach (char letter in s.ToCharArray())

        {

            _text.text += letter;

            yield return new WaitForSeconds(letterPause);

        }



        yield return 0;

    }

}
