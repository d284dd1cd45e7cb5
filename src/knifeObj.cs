/*
 * Declares an empty class named knifeObj with no members.
 */
using UnityEngine;

class knifeObj {
}
