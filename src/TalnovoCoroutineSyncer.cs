/*
 * Runs a list of coroutines at once and lets a caller wait until all have finished, using a
 * per-batch countdown keyed by an increasing id; Instance is set in Awake or in Initialization.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TalnovoCoroutineSyncer : MonoBehaviour {
    static TalnovoCoroutineSyncer m_instance;

    Dictionary<int, int> m_leftForID = new Dictionary<int, int>();
    int m_latestId = 0;

    public static TalnovoCoroutineSyncer Instance
    {
        get{ return m_instance; }
    }

    public void Initialization(){
        m_instance = this;
    }

    public void Awake () {
        m_instance = this;
    }

    /// <summary>
    /// With three coroutines the counter starts at 3 and each Wrapper decrements it once; the loop
    /// ends at 0, and an empty list returns without waiting a frame.
    /// </summary>
    public IEnumerator DoSimultaneously(List<IEnumerator> coroutines)
    {
        int localID = m_latestId++; // local copy of the variable

        m_leftForID[localID] = coroutines.Count;
        for (int i = 0; i < coroutines.Count; i++)
            StartCoroutine(Wrapper(coroutines[i], localID));

        while (m_leftForID[localID] > 0)
            yield return null;
    }

    IEnumerator Wrapper(IEnumerator coroutine, int id)
    {
        yield return StartCoroutine(coroutine);
        OnComplete(id);
    }

    void OnComplete(int id)
    {
        m_leftForID[id]--;
    }
}
