using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace Assets
{
	/// <summary>
	/// Os membros são estáticos e o estado fica no PlayerPrefs, então o tipo é usado sem uma
	/// instância na cena.
	/// </summary>
	public class options : MonoBehaviour
	{
		// Na publicação coloco os IDS de produção aqui
		private static string appId = "YOUR_ADMOB_APP_ID";
		/// <summary>
		/// Os IDs das unidades de anúncio são apenas lidos aqui e nunca mudam em tempo de execução.
		/// </summary>
		private static string interId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
		private static string rewardId = "YOUR_ADMOB_REWARDED_UNIT_ID";

		private static InterstitialAd interstitial;
		private static RewardBasedVideoAd rewardBasedVideo;
		
		// Toca o áudio passado como parâmetro ao player se habilitado
		public static void PlayClip(AudioClip audioToRun)
		{
			// Procura o objeto pela tag a cada chamada. Se não houver objeto com a tag Sound_SFX,
			// ou se Sound_SFX no PlayerPrefs não for 1, nenhum som toca.
			GameObject audioPlayer = GameObject.FindGameObjectWithTag("Sound_SFX");
			if (audioPlayer != null && PlayerPrefs.GetInt("Sound_SFX") == 1)
			{
				audioPlayer.GetComponent<AudioSource>().PlayOneShot(audioToRun);
			}
		}

		// Iniciar anúncios
		public static void InitializeAds()
		{
			// Os handlers são inscritos a cada chamada, então chamar mais de uma vez executa cada
			// handler várias vezes por evento.
			MobileAds.Initialize(appId);
			// Obtem RewardBasedVideoAd
			rewardBasedVideo = RewardBasedVideoAd.Instance;
			// Eventos para rewarded video ad
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		}

		public static AdRequest CreateAdRequest()
		{
			return new AdRequest.Builder().Build();
		}

		// Mostar anúncio intersticial
		public static void ShowAdInterstitial()
		{
			// Destrói o intersticial anterior antes de criar um novo, para não deixar o anúncio
			// antigo vivo.
			if (interstitial != null)
			{
				interstitial.Destroy();
			}
			
			interstitial = new InterstitialAd(interId);
			// Evento após a primeira instância de anúncio carregar
			interstitial.OnAdLoaded += HandleOnAdLoadedInter;
			interstitial.OnAdClosed += Interstitial_OnAdClosed;
			// Carregar anuncio
			interstitial.LoadAd(CreateAdRequest());
			// Grava o horário no momento da carga e não quando o anúncio aparece. Assim uma carga
			// que falha também inicia o intervalo de um minuto.
			PlayerPrefs.SetString("PREVAD", DateTime.UtcNow.ToString());
		}

		private static void Interstitial_OnAdClosed(object sender, EventArgs e)
		{
			Time.timeScale = 1f;
		}

		private static void HandleOnAdLoadedInter(object sender, EventArgs args)
		{
			// Mostrar anúncio quando carregar
			if (interstitial.IsLoaded())
			{
				// Pausa o jogo enquanto o anúncio aparece. O handler de fechar restaura a escala
				// de tempo.
				Time.timeScale = 0f;
				interstitial.Show();
			}
		}

		public static bool AllowInterstitial()
		{
			try
			{
				// Sem registro anterior, usa cinco minutos atrás, o que libera o anúncio. Se a
				// data salva não puder ser lida, o catch também libera.
				DateTime lastAd = PlayerPrefs.HasKey("PREVAD") ? Convert.ToDateTime(PlayerPrefs.GetString("PREVAD")) : DateTime.UtcNow.AddMinutes(-5);
				if ((DateTime.UtcNow - lastAd).TotalMinutes >= 1)
				{
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				return true;
			}
		}

		// Precarregar anuncio rewarded
		public static void PreloadRewardedVideo()
		{
			rewardBasedVideo.LoadAd(CreateAdRequest(), rewardId);
		}

		// Mostrar rewarded anunciar se estiver carregado
		public static void ShowRewarded()
		{
			if (rewardBasedVideo.IsLoaded())
			{
				rewardBasedVideo.Show();
			}
			else
			{
				// RADT guarda o motivo do anúncio, 1 para gemas e 2 para continuar. Sem anúncio
				// carregado, os dois estados voltam a zero.
				PlayerPrefs.SetInt("RADT", 0);
				PlayerPrefs.SetInt("RESTATUS", 0);
			}
		}
		
		// Ações após a recompensa do rewarded anúncio
		private static void HandleRewardBasedVideoRewarded(object sender, Reward args)
		{
			// Se rewarded ad era para o gema
			if (PlayerPrefs.GetInt("RADT") == 1)
			{
				// Cada vídeo assistido para gemas soma 25 ao total GQTY.
				PlayerPrefs.SetInt("GQTY", PlayerPrefs.GetInt("GQTY") + 25);
			}
			// Se rewarded ad era para continuar
			else if(PlayerPrefs.GetInt("RADT") == 2)
			{
				PlayerPrefs.SetInt("RESTATUS", 1);
			}
			PlayerPrefs.SetInt("RADT", 0);
		}
		
		// Ações após rewarded anúncio fechar
		private static void HandleRewardBasedVideoClosed(object sender, EventArgs args)
		{
			// RESTATUS -1 é um pedido ainda pendente. Fechar o anúncio sem recompensa o volta para
			// 0, enquanto um 1 vindo da recompensa é mantido.
			if (PlayerPrefs.GetInt("RESTATUS") == -1)
			{
				PlayerPrefs.SetInt("RESTATUS", 0);
			}
			PlayerPrefs.SetInt("RADT", 0);
			// Já carrega o próximo vídeo para que a próxima chamada a ShowRewarded o encontre
			// pronto.
			PreloadRewardedVideo();
		}
		
		// Se rewarded ad não for carregado
		private static void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			PlayerPrefs.SetInt("RESTATUS", 0);
			PlayerPrefs.SetInt("RADT", 0);
		}

		// Inicializar idioma
		public static void InitLanguage()
		{
			
			// A escolha salva sempre tem prioridade. O idioma do sistema só é usado na primeira
			// execução, com catalão mapeado para ES e qualquer idioma não listado para EN.
			if (!PlayerPrefs.HasKey("LANG"))
			{
				try
				{
					switch (Application.systemLanguage)
					{
						case SystemLanguage.Catalan:
						case SystemLanguage.Spanish:
							PlayerPrefs.SetString("LANG", "ES");
							break;
						case SystemLanguage.Portuguese:
							PlayerPrefs.SetString("LANG", "PT");
							break;
						case SystemLanguage.French:
							PlayerPrefs.SetString("LANG", "FR");
							break;
						case SystemLanguage.Italian:
							PlayerPrefs.SetString("LANG", "IT");
							break;
						case SystemLanguage.German:
							PlayerPrefs.SetString("LANG", "DE");
							break;
						default:
							PlayerPrefs.SetString("LANG", "EN");
							break;
					}
				}
				catch (Exception)
				{
					PlayerPrefs.SetString("LANG", "EN");
				}
			}
		}
	}
}
