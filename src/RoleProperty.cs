/*
 * A role-specific property type that adds nothing to BaseProperty.
 */
using UnityEngine;

public class RoleProperty : BaseProperty {

}
