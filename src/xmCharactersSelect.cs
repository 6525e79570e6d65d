/*
 * An empty behaviour; its Start and Update do nothing.
 */
using UnityEngine;

public class xmCharactersSelect : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {

    }

}
