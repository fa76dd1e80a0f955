/*
 * Bundles a cat's name, its parts list and its mew sound file name; copies of the struct share one
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public struct UtinekoData {
    public string _name;
    public List<UtinekoPartsData> _parts;
    public string _mewSoundFile;
}
