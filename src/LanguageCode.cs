/*
 * Language codes; Language loads Resources/Language/<enum name>.txt for the chosen one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum LanguageCode
{
	EN,
	CN,
	DE,
	ES,
	FR,
	IT,
	JA,
	KO,
	PT,
	ZH,
}
