using UnityEngine;
using RenvaTra.Globalization;
using RenvaTra.InCommon;
using System;

//! Sets the string database on all language context receivers among the children
public class SetContextStringDatabase : MonoBehaviour
{
    //!String database
    [SerializeField]
    StringDatabase stringDatabase;

    //!Set all string databases
    void Awake()
    {
        // Includes inactive children, so hidden UI also receives the database.
        IListExtensions.FindAll(GetComponentsInChildren<MonoBehaviour>(true), p => p is ILanguageContextReciever).ForEach(p => (p as ILanguageContextReciever).SetLanguageDatabase(stringDatabase));
    }
}
