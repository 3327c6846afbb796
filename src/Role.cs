/*
 * Saved per role under "Role_<roleId>". suit picks the model that MainScene loads.
 */
using UnityEngine;

public class Role
{
    public int id;
    public int roleId;
    public int suit;
}
