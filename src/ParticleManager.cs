/*
 * Spawns collection, explosion, trophy, bonus and high-score effects from prefabs, and switches
 * the magnet, dust and boost visuals on or off. Other scripts reach it through the static
 * _Instance set in Awake. Coin and fuel effects are parented to the car so they move with it. Each
 * of these two kinds has its own counter that pauses spawning once seven have been made.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleManager : MonoBehaviour 
{
    public GameObject _CoinCollectionPrefab;    //Prefab
    public GameObject _FuelCollectionPrefab;    //Prefab
    public GameObject _CarExplosionPrefab;      //Prefab
    public GameObject _TrophyCollectedPrefab;   //Prefab
    public GameObject _DailyBonus;              //Prefab
    public GameObject _HighScoreParticle;       //Prefab

    /// <summary>
    /// The lists are only counted here. Clear empties them at seven, and the effect objects
    /// themselves are not destroyed by this class.
    /// </summary>
    public List<GameObject> _GeneratedCoins = new List<GameObject>();
    public List<GameObject> _GeneratedFuels = new List<GameObject>();

    public bool _CheckCoinGeneration;
    public bool _CheckFuelGeneration;

    public GameObject GeneratedTrophy;

    public static ParticleManager _Instance = null;

    private SoundHandler shInstance;

    void Awake()
    {
        shInstance = SoundHandler.Instance;
        _Instance = this;
    }
	// Use this for initialization
	void Start () 
    {
        _CheckCoinGeneration = true;
        _CheckFuelGeneration = true;
	}

    public void CollectCoinFX(Vector3 pGeneratePosition)
    {
        if (_CheckCoinGeneration)
        {
            // The effect spawns one unit to the left of the pickup, at lower x.
            GameObject effectObj = Instantiate(_CoinCollectionPrefab, new Vector3(pGeneratePosition.x - 1f, pGeneratePosition.y, pGeneratePosition.z), _CoinCollectionPrefab.transform.rotation) as GameObject;
            effectObj.transform.parent = CarController._ScrCarController.transform;
            _GeneratedCoins.Add(effectObj);
        }

        // The seventh spawn makes the count 7, so spawning is switched off and the list is
        // cleared. The next call spawns nothing, finds a count of 0 and switches spawning back on,
        // so every eighth call is skipped.
        if (_GeneratedCoins.Count >= 7)
        {
            _CheckCoinGeneration = false;
            _GeneratedCoins.Clear();
        }
        else
            _CheckCoinGeneration = true;
    }

    public void CollectFuelFX(Vector3 pGeneratePosition)
    {
        if (_CheckFuelGeneration)
        {
            GameObject effectObj = Instantiate(_FuelCollectionPrefab, new Vector3(pGeneratePosition.x - 1f, pGeneratePosition.y, pGeneratePosition.z), _FuelCollectionPrefab.transform.rotation) as GameObject;
            effectObj.transform.parent = CarController._ScrCarController.transform;
            _GeneratedFuels.Add(effectObj);
        }

        // Fuel effects follow the same cycle of seven spawns and one skip.
        if (_GeneratedFuels.Count >= 7)
        {
            _CheckFuelGeneration = false;
            _GeneratedFuels.Clear();
        }
        else
        {
            _CheckFuelGeneration = true;
        }
    }

    public void CarExplosion(Vector3 pGeneratePosition)
    {
        GameObject carExplosion = Instantiate(_CarExplosionPrefab, new Vector3(pGeneratePosition.x, pGeneratePosition.y + 0.3f, pGeneratePosition.z), _CarExplosionPrefab.transform.rotation) as GameObject;
        shInstance.PlayAudio(shInstance.gpCarBlast, true);
        // The explosion object is removed two seconds after it spawns, and its sound starts at the
        // same moment.
        Destroy(carExplosion.gameObject, 2f);
    }

    public void DailyBonus(Vector3 pGeneratePosition)
    {
        GameObject daily = Instantiate(_DailyBonus, pGeneratePosition, _DailyBonus.transform.rotation) as GameObject;
        // It is scaled by screen height only, giving 1 at 768 pixels tall and 1.5 at 1152.
        daily.transform.localScale = new Vector3(Screen.height / 768f, Screen.height / 768f, Screen.height / 768f);
    }

    public void GenerateTrophy(Vector3 pGeneratePosition)
    {
        Instantiate(_TrophyCollectedPrefab, new Vector3(pGeneratePosition.x, pGeneratePosition.y, pGeneratePosition.z - 1f), _TrophyCollectedPrefab.transform.rotation);
    }

    public void HighScoreParticleEffect()
    {
        // The high-score effect always appears at the fixed world position (0, -4, 11), wherever
        // the car is.
        Instantiate(_HighScoreParticle, new Vector3(0f, -4f, 11f), _HighScoreParticle.transform.rotation);
    }

    public void ActivateMagnet(bool _IsActivate, GameObject _pMagnetRenderer, OffSetManager _pOffset)
    {
        _pMagnetRenderer.renderer.enabled = _IsActivate;
        _pOffset.enabled = _IsActivate;
    }

    public void ActivateDust(bool _IsActivate, ParticleRenderer _pRenderer, ParticleEmitter _pDustEmitter)
    {
        _pDustEmitter.emit = _IsActivate;
        _pRenderer.enabled = _IsActivate;
    }

    public void ActivateBoost(bool _IsActivate, TrailRenderer _pBoostRenderer)
    {
        _pBoostRenderer.enabled = _IsActivate;
    }
}
