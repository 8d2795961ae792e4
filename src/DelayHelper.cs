/*
 * Runs callbacks after a delay. Add queues a countdown with its callback and arguments, and
 * Update, called once per frame, counts each entry down by Time.deltaTime and then invokes and
 * removes entries whose time has run out.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DelayHelper
{
    private static readonly List<DelayHelperData> list = new List<DelayHelperData>();

    private class DelayHelperData
    {
        public readonly Delegates.DelegateWithManyParameters DelegateWithManyParameters;
        public readonly object[] Parameters;
        
        public float TimeLeft;

        public DelayHelperData(float timeLeft, Delegates.DelegateWithManyParameters delegateWithManyParameters, object[] parameters)
        {
            TimeLeft = timeLeft;
            DelegateWithManyParameters = delegateWithManyParameters;
            Parameters = parameters;
        }
    }

    public static void Add(float duration, Delegates.DelegateWithManyParameters delegateWithManyParameters, object[] objects)
    {
        list.Add(new DelayHelperData(duration, delegateWithManyParameters, objects));
    }

    public static void Update()
    {
        for (int i = 0; i < list.Count; i++)
        {
            DelayHelperData data = list[i];

            // An entry fires on the first Update after TimeLeft reaches 0 or below, so duration 0
            // fires on the next call. Example: 0.05 at 0.02 per frame goes to 0.03, 0.01, -0.01
            // and fires on the 4th Update.
            if (data.TimeLeft <= 0)
            {
                // The callback runs before the entry is removed from the list.
                data.DelegateWithManyParameters(data.Parameters);
                list.RemoveAt(i);
            }
            else
            {
                list[i].TimeLeft -= Time.deltaTime;
            }
        }
    }
}
