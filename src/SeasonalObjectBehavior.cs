/*
 * Deactivates this object at start unless the local month, numbered 1 to 12, is listed in
 * monthsActive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeasonalObjectBehavior : MonoBehaviour
{
    public List<int> monthsActive;

    private void Start()
    {
        if (!monthsActive.Contains(DateTime.Now.Month))
        {
            gameObject.SetActive(false);
        }
    }
}
