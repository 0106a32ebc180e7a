/*
 * Declares a UIBase panel with no members of its own.
 */
using UnityEngine;

public class JinlingjianglijiemianUI : UIBase {


}
