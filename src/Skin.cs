/// <summary>
/// Lists Default plus three paint skins for each of the sixteen helicopter models. The order of
/// Camouflage, Individuality and Chaos differs between models, so a member's value cannot be
/// computed from a model index and a skin type.
/// </summary>
public enum Skin
{
	Default,
	
	Ah1WCamouflage, Ah1WIndividuality, Ah1WChaos,	
	As332Camouflage, As332Individuality, As332Chaos,	
	Ah64Camouflage, Ah64Individuality, Ah64Chaos,	
	Ka50Individuality, Ka50Camouflage, Ka50Chaos,
    X2Camouflage, X2Chaos, X2Individuality,
    Uh60Camouflage, Uh60Individuality, Uh60Chaos,
    Rah66Individuality, Rah66Camouflage, Rah66Chaos,
    Ka58Camouflage, Ka58Individuality, Ka58Chaos,
    At99Camouflage, At99Chaos, At99Individuality,

	Ka52Camouflage, Ka52Individuality, Ka52Chaos,	
	Md500Camouflage, Md500Individuality, Md500Chaos,	
	Mi24Camouflage, Mi24Individuality, Mi24Chaos,	
	Mi28Camouflage, Mi28Individuality, Mi28Chaos,	
	Mi8Camouflage, Mi8Individuality, Mi8Chaos,	
	Pah2Camouflage, Pah2Individuality, Pah2Chaos,	
	Uh1Individuality, Uh1Camouflage, Uh1Chaos
}
