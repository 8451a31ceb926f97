/*
 * Plain data pair of a winner's name and prize text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Winners  {
    public string name;
    public string winningPrize;
 }
