using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum LanguageCode
{
	CN,
	DE,
	EN,
	ES,
	FR,
	IT,
	JA,
	KO,
	PT,
	ZH,
}
