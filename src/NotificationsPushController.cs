/*
 * Declares an empty singleton component deriving from CL_MonoSingleton, adding no members.
 */
using UnityEngine;
using Reign;

public class NotificationsPushController : CL_MonoSingleton<NotificationsPushController> {
    
}
