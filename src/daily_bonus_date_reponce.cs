/*
 * JSON shapes for bonus responses: a status flag plus records holding last-bonus date strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class daily_bonus_date_reponce
{
    public bool status;
    public List<daily_bonus_data> data;
}

public class daily_bonus_data
{
    public string last_daily_bonus_date;
}
