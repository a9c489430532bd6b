/*
 * Adds nothing to CardsController; all behaviour is inherited.
 */
using UnityEngine;

using ICSharpCode.SharpZipLib.Zip;
using MiniJSON;

public class SMCardsController : CardsController {
}
