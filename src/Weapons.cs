using UnityEngine;

// This defines the types of weapons an Object can have.
public enum WeaponType
{
    Beam,
    Projectile,
}

// This defines the types of weapon's fighting behaviors. How it approches to the target.
public enum WeaponBehaviorType
{
    OneShot_curve,          
    OneShotStraight,       
    MultiShots,                         
    DamageOverTime,     
    Tracking,            
}
