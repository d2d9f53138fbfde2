/*
 * Holds the game's fixed catalogue in two public static lists: ten ball definitions with movement
 * values, score ratings and unlock texts, and fifteen challenges grouped by ChallengeType, each
 * with a target amount and a starting setup. Every player-facing string is a dictionary keyed by
 * the six codes that options.InitLanguage can write to the LANG preference (ES, EN, FR, DE, IT,
 * PT), so a reader picks the text with that stored code. Both lists are built once, by the static
 * initializer, when objects is first touched. Nothing here reads preferences, saves progress or
 * runs game logic; it is plain data for other code to read.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// As a static class with public fields that are not readonly, objects holds one shared copy of
/// each list for the whole app. Any code that adds, removes or edits an entry changes what every
/// other reader sees until the app restarts. The lists and dictionaries are filled through
/// collection initializers, which call Add. A repeated language key in any dictionary below would
/// therefore make Dictionary.Add throw while the type initializes. The first access to objects
/// would then fail with a TypeInitializationException, rather than at the line that holds the
/// duplicate.
/// </summary>
public static class objects
{
	/// <summary>
	/// Ball catalogue, ordered by id from 1 to 10, so each ball's id is its list index plus one.
	/// speedScore follows speed in steps of 0.15 per point: 1.8 is 1, 1.95 is 2, 2.1 is 3, 2.25 is
	/// 4 and 2.4 is 5, so a new ball at speed 2.25 fits score 4. jumpScore is set by hand for each
	/// entry and is not computed from jump, so editing one leaves the other unchanged. Only ids 2,
	/// 3 and 4 set rewardMessage, and only ids 8, 9 and 10 set gemsPrice (500, 750 and 1200). The
	/// rest keep whatever default the balls type gives those members.
	/// </summary>
	public static List<balls> ballsList = new List<balls>()
	{
		new balls
		{
			// Every ball fills requirement in all six languages. Reading a code that a dictionary
			// lacks through the Dictionary indexer throws KeyNotFoundException. A language added
			// to InitLanguage therefore needs a line in every dictionary of both lists, including
			// every rewardMessage. The numbers inside the texts, such as the 200 and 500 metres
			// for ids 2 and 4 or the 40 metres for id 3, are plain words and are tied to no field.
			// Changing a goal means editing all six strings by hand, in both requirement and
			// rewardMessage, so that they keep matching each other.
			id = 1,
			name = "Beach",
			acceleration = 4f,
			jump = 210f,
			jumpScore = 2,
			speed = 1.8f,
			speedScore = 1, 
			requirement = new Dictionary<string, string>
			{
				{"ES", "Simple pero efectiva"},
				{"EN", "Simple but effective"},
				{"FR", "Simple mais efficace"},
				{"DE", "Einfach aber effektiv"},
				{"IT", "Semplice ma efficace"},
				{"PT", "Simples mas efetivo"}
			}
		},
		new balls
		{
			id = 2,
			name = "Football",
			acceleration = 5f,
			jump = 230f,
			jumpScore = 3,
			speed = 1.95f,
			speedScore = 2,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Recorre 200 metros"},
				{"EN", "Reach 200 distance meters"},
				{"FR", "Atteindre 200 mètres de distance"},
				{"DE", "Erreichen Sie 200 Meter"},
				{"IT", "Raggiungi i 200 metri di distanza"},
				{"PT", "Alcance 200 medidores de distância"}
			},
			rewardMessage = new Dictionary<string, string>
			{
				{"ES", "Felicidades! Has recorrido más de 200 metros"},
				{"EN", "Congratulations! You reached more than 200 meters"},
				{"FR", "Toutes nos félicitations! Vous avez atteint plus de 200 mètres"},
				{"DE", "Herzliche Glückwünsche! Sie haben mehr als 200 Meter erreicht"},
				{"IT", "Congratulazioni! Hai raggiunto più di 200 metri"},
				{"PT", "Parabéns! Você alcançou mais de 200 metros"}
			}
		},
		new balls
		{
			id = 3,
			name = "Tennis",
			acceleration = 6f,
			jump = 245f,
			jumpScore = 4,
			speed = 2.1f,
			speedScore = 3,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Asciende 40 metros"},
				{"EN", "Ascend 40 meters"},
				{"FR", "Ascension de 40 mètres"},
				{"DE", "Steigt auf 40 Meter"},
				{"IT", "Salita a 40 metri"},
				{"PT", "Ascende a 40 metros"}
			},
			rewardMessage = new Dictionary<string, string>
			{
				{"ES", "Felicidades! Has ascendido más de 40 metros"},
				{"EN", "Congratulations! You have ascended more than 40 meters"},
				{"FR", "Toutes nos félicitations! Vous avez monté plus de 40 mètres"},
				{"DE", "Herzliche Glückwünsche! Sie sind mehr als 40 Meter gestiegen"},
				{"IT", "Congratulazioni! Sei salito più di 40 metri"},
				{"PT", "Parabéns! Você subiu mais de 40 metros"}
			}
		},
		new balls
		{
			id = 4,
			name = "Bowling",
			acceleration = 3f,
			jump = 195f,
			jumpScore = 1,
			speed = 2.1f,
			speedScore = 3,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Recorre 500 metros"},
				{"EN", "Reach 500 distance meters"},
				{"FR", "Atteindre 500 mètres de distance"},
				{"DE", "Erreichen Sie 500 Meter"},
				{"IT", "Raggiungi 500 metri di distanza"},
				{"PT", "Alcance 500 medidores de distância"}
			},
			rewardMessage = new Dictionary<string, string>
			{
				{"ES", "Felicidades! Has recorrido más de 500 metros"},
				{"EN", "Congratulations! You reached more than 500 meters"},
				{"FR", "Toutes nos félicitations! Vous avez atteint plus de 500 mètres"},
				{"DE", "Herzliche Glückwünsche! Sie haben mehr als 500 Meter erreicht"},
				{"IT", "Congratulazioni! Hai raggiunto più di 500 metri"},
				{"PT", "Parabéns! Você alcançou mais de 500 metros"}
			}
		},
		new balls
		{
			id = 5,
			name = "Basket",
			acceleration = 5f,
			jump = 250f,
			jumpScore = 4,
			speed = 1.95f,
			speedScore = 2,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Completa desafío de distancia"},
				{"EN", "Complete distance challenge"},
				{"FR", "Compléter le défi de distance"},
				{"DE", "Schließe die Distanz-Herausforderung ab"},
				{"IT", "Completa la sfida a distanza"},
				{"PT", "Complete o desafio da distância"}
			}
		},
		new balls
		{
			id = 6,
			name = "Golf",
			acceleration = 6f,
			jump = 210f,
			jumpScore = 2,
			speed = 2.1f,
			speedScore = 3,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Completa desafío de altura"},
				{"EN", "Complete height challenge"},
				{"FR", "Compléter le défi de hauteur"},
				{"DE", "Beende die Höhenherausforderung"},
				{"IT", "Completa la sfida dell'altezza"},
				{"PT", "Complete o desafio da altura"}
			}
		},
		new balls
		{
			id = 7,
			name = "Billiard",
			acceleration = 6f,
			jump = 230f,
			jumpScore = 3,
			speed = 2.1f,
			speedScore = 3,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Completa desafío de supervivencia"},
				{"EN", "Complete survival challenge"},
				{"FR", "Compléter le défi de survie"},
				{"DE", "Beende die Überlebensherausforderung"},
				{"IT", "Completa la sfida di sopravvivenza"},
				{"PT", "Complete o desafio de sobrevivência"}
			}
		},
		new balls
		{
			id = 8,
			name = "Pokeball",
			acceleration = 8f,
			jump = 225f,
			jumpScore = 3,
			speed = 2.25f,
			speedScore = 4,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Hazte con todos!"},
				{"EN", "Gotta catch 'em all"},
				{"FR", "Attrapez-les tous"},
				{"DE", "Schnapp sie dir alle"},
				{"IT", "Devi prenderli tutti"},
				{"PT", "Tenho que pegá-los todos"}
			},
			gemsPrice = 500
		},
		new balls
		{
			id = 9,
			name = "DragonBall",
			acceleration = 8f,
			jump = 245f,
			jumpScore = 4,
			speed = 2.25f,
			speedScore = 4,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Shenlong..."},
				{"EN", "Shenlong..."},
				{"FR", "Shenlong..."},
				{"DE", "Shenlong..."},
				{"IT", "Shenlong..."},
				{"PT", "Shenlong..."}
			},
			gemsPrice = 750
		},
		new balls
		{
			id = 10,
			name = "Soul",
			acceleration = 12f,
			jump = 185f,
			jumpScore = 5,
			speed = 2.4f,
			speedScore = 5,
			requirement = new Dictionary<string, string>
			{
				{"ES", "¿?"},
				{"EN", "¿?"},
				{"FR", "¿?"},
				{"DE", "¿?"},
				{"IT", "¿?"},
				{"PT", "¿?"}
			},
			gemsPrice = 1200
		}	
	};

	/// <summary>
	/// Challenge catalogue with ids 1 to 15, grouped by type. Ids 1 to 5 are Distance with units
	/// from 150 to 500, ids 6 to 10 are Height with units from 5 to 25, and ids 11 to 15 are
	/// Survival with units from 30 to 120. The requirement texts read units as metres of distance,
	/// metres climbed or seconds survived, according to type, so the same field holds a different
	/// measure in each group. Ids run in order, so each challenge's id is its list index plus one,
	/// and each type's entries sit next to each other.
	/// </summary>
	public static List<challenge> challengeList = new List<challenge>()
	{
		new challenge
		{
			// initialHeight and initialCheckpoints are optional per entry. Challenge 6 sets no
			// initialCheckpoints, and challenges 1, 2, 3, 11 and 12 set no initialHeight, so those
			// keep the challenge type's defaults. Within a group the values tend to rise with
			// difficulty. Survival checkpoints go 2, 4, 6, 6, 8 as units go 30, 45, 60, 90, 120,
			// and Height checkpoints go from none up to 5. Height starting heights fall from 15 to
			// 5 as the climb grows. As with balls, each requirement text repeats units in its
			// wording, so a new units value needs all six strings updated too.
			id = 1,
			type = ChallengeType.Distance,
			units = 150f,
			initialCheckpoints = 3,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Recorre 150 metros de distancia para completar este reto"},
				{"EN", "Reach a distance of 150 meters to complete this challenge"},
				{"FR", "Atteindre une distance de 150 mètres pour compléter ce défi"},
				{"DE", "Erreichen Sie eine Distanz von 150 Metern, um diese Herausforderung zu beenden"},
				{"IT", "Raggiungi una distanza di 150 metri per completare questa sfida"},
				{"PT", "Alcance uma distância de 150 metros para completar este desafio"}
			}
		},
		new challenge
		{
			id = 2,
			type = ChallengeType.Distance,
			units = 250f,
			initialCheckpoints = 4,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Recorre 250 metros de distancia para completar este reto"},
				{"EN", "Reach a distance of 250 meters to complete this challenge"},
				{"FR", "Atteindre une distance de 250 mètres pour compléter ce défi"},
				{"DE", "Erreichen Sie eine Distanz von 250 Metern, um diese Herausforderung zu beenden"},
				{"IT", "Raggiungi una distanza di 250 metri per completare questa sfida"},
				{"PT", "Alcance uma distância de 250 metros para completar este desafio"}
			}
		},
		new challenge
		{
			id = 3,
			type = ChallengeType.Distance,
			units = 300f,
			initialCheckpoints = 5,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Recorre 300 metros de distancia para completar este reto"},
				{"EN", "Reach a distance of 300 meters to complete this challenge"},
				{"FR", "Atteindre une distance de 300 mètres pour relever ce défi"},
				{"DE", "Erreichen Sie eine Distanz von 300 Metern, um diese Herausforderung zu beenden"},
				{"IT", "Raggiungi una distanza di 300 metri per completare questa sfida"},
				{"PT", "Alcance uma distância de 300 metros para completar este desafio"}
			}
		},
		new challenge
		{
			id = 4,
			type = ChallengeType.Distance,
			units = 400f,
			initialHeight = 10f,
			initialCheckpoints = 6,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Recorre 400 metros de distancia para completar este reto"},
				{"EN", "Reach a distance of 400 meters to complete this challenge"},
				{"FR", "Atteindre une distance de 400 mètres pour compléter ce défi"},
				{"DE", "Erreichen Sie eine Entfernung von 400 Metern, um diese Herausforderung zu beenden"},
				{"IT", "Raggiungi una distanza di 400 metri per completare questa sfida"},
				{"PT", "Alcance uma distância de 400 metros para completar este desafio"}
			}
		},
		new challenge
		{
			id = 5,
			type = ChallengeType.Distance,
			units = 500f,
			initialHeight = 7.5f,
			initialCheckpoints = 6,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Recorre 500 metros de distancia para completar este reto"},
				{"EN", "Reach a distance of 500 meters to complete this challenge"},
				{"FR", "Atteindre une distance de 500 mètres pour compléter ce défi"},
				{"DE", "Erreichen Sie eine Entfernung von 500 Metern, um diese Herausforderung zu beenden"},
				{"IT", "Raggiungi una distanza di 500 metri per completare questa sfida"},
				{"PT", "Alcance uma distância de 500 metros para completar este desafio"}
			}
		},
		new challenge
		{
			id = 6,
			type = ChallengeType.Height,
			units = 5f,
			initialHeight = 15f,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Asciende 5 metros de altura para completar este reto"},
				{"EN", "Ascend 5 height meters to complete this challenge"},
				{"FR", "Ascend 5 mètres de hauteur pour compléter ce défi"},
				{"DE", "Steige auf 5 Höhenmeter, um diese Herausforderung zu beenden"},
				{"IT", "Salite 5 metri di altezza per completare questa sfida"},
				{"PT", "Ascenda 5 medidores de altura para completar este desafio"}
			}
		},
		new challenge
		{
			id = 7,
			type = ChallengeType.Height,
			units = 10f,
			initialHeight = 15f,
			initialCheckpoints = 2,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Asciende 10 metros de altura para completar este reto"},
				{"EN", "Ascend 10 height meters to complete this challenge"},
				{"FR", "Ascend 10 mètres de hauteur pour compléter ce défi"},
				{"DE", "Steige auf 10 Höhenmeter, um diese Herausforderung zu beenden"},
				{"IT", "Salite 10 metri di altezza per completare questa sfida"},
				{"PT", "Ascenda 10 medidores de altura para completar este desafio"}
			}
		},
		new challenge
		{
			id = 8,
			type = ChallengeType.Height,
			units = 15f,
			initialHeight = 15f,
			initialCheckpoints = 3,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Asciende 15 metros de altura para completar este reto"},
				{"EN", "Ascend 15 height meters to complete this challenge"},
				{"FR", "Ascend 15 mètres de hauteur pour compléter ce défi"},
				{"DE", "Steige auf 15 Höhenmeter, um diese Herausforderung zu beenden"},
				{"IT", "Salite 15 metri di altezza per completare questa sfida"},
				{"PT", "Ascenda 15 medidores de altura para completar este desafio"}
			}
		},
		new challenge
		{
			id = 9,
			type = ChallengeType.Height,
			units = 20f,
			initialHeight = 10f,
			initialCheckpoints = 4,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Asciende 20 metros de altura para completar este reto"},
				{"EN", "Ascend 20 height meters to complete this challenge"},
				{"FR", "Ascend 20 mètres de hauteur pour compléter ce défi"},
				{"DE", "Steige auf 20 Höhenmeter, um diese Herausforderung zu beenden"},
				{"IT", "Salite 20 metri di altezza per completare questa sfida"},
				{"PT", "Ascenda 20 medidores de altura para completar este desafio"}
			}
		},
		new challenge
		{
			id = 10,
			type = ChallengeType.Height,
			units = 25f,
			initialHeight = 5f,
			initialCheckpoints = 5,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Asciende 25 metros de altura para completar este reto"},
				{"EN", "Ascend 25 height meters to complete this challenge"},
				{"FR", "Ascend 25 mètres de hauteur pour compléter ce défi"},
				{"DE", "Steige auf 25 Höhenmeter, um diese Herausforderung zu beenden"},
				{"IT", "Salite 25 metri di altezza per completare questa sfida"},
				{"PT", "Ascenda 25 medidores de altura para completar este desafio"}
			}
		},
		new challenge
		{
			id = 11,
			type = ChallengeType.Survival,
			units = 30f,
			initialCheckpoints = 2,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Sobrevive durante 30 segundos para completar este reto"},
				{"EN", "Survive 30 seconds to complete this challenge"},
				{"FR", "Survivre 30 secondes pour relever ce défi"},
				{"DE", "Überlebe 30 Sekunden, um diese Herausforderung zu beenden"},
				{"IT", "Sopravvivi 30 secondi per completare questa sfida"},
				{"PT", "Sobreviva 30 segundos para completar este desafio"}
			}
		},
		new challenge
		{
			id = 12,
			type = ChallengeType.Survival,
			units = 45f,
			initialCheckpoints = 4,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Sobrevive durante 45 segundos para completar este reto"},
				{"EN", "Survive 45 seconds to complete this challenge"},
				{"FR", "Survivre 45 secondes pour relever ce défi"},
				{"DE", "Überlebe 45 Sekunden, um diese Herausforderung zu beenden"},
				{"IT", "Sopravvivi 45 secondi per completare questa sfida"},
				{"PT", "Sobreviva 45 segundos para completar este desafio"}
			}
		},
		new challenge
		{
			id = 13,
			type = ChallengeType.Survival,
			units = 60f,
			initialHeight = 10f,
			initialCheckpoints = 6,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Sobrevive durante 60 segundos para completar este reto"},
				{"EN", "Survive 60 seconds to complete this challenge"},
				{"FR", "Survivre 60 secondes pour relever ce défi"},
				{"DE", "Überlebe 60 Sekunden, um diese Herausforderung zu beenden"},
				{"IT", "Sopravvivi 60 secondi per completare questa sfida"},
				{"PT", "Sobreviva 60 segundos para completar este desafio"}
			}
		},
		new challenge
		{
			id = 14,
			type = ChallengeType.Survival,
			units = 90f,
			initialHeight = 10f,
			initialCheckpoints = 6,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Sobrevive durante 90 segundos para completar este reto"},
				{"EN", "Survive 90 seconds to complete this challenge"},
				{"FR", "Survivre 90 secondes pour relever ce défi"},
				{"DE", "Überlebe 90 Sekunden, um diese Herausforderung zu beenden"},
				{"IT", "Sopravvivi 90 secondi per completare questa sfida"},
				{"PT", "Sobreviva 90 segundos para completar este desafio"}
			}
		},
		new challenge
		{
			id = 15,
			type = ChallengeType.Survival,
			units = 120f,
			initialHeight = 10f,
			initialCheckpoints = 8,
			requirement = new Dictionary<string, string>
			{
				{"ES", "Sobrevive durante 120 segundos para completar este reto"},
				{"EN", "Survive 120 seconds to complete this challenge"},
				{"FR", "Survivre 120 secondes pour relever ce défi"},
				{"DE", "Überlebe 120 Sekunden, um diese Herausforderung zu beenden"},
				{"IT", "Sopravvivi 120 secondi per completare questa sfida"},
				{"PT", "Sobreviva 120 segundos para completar este desafio"}
			}
		}
	};
}
