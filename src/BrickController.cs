/*
 * Keeps a brick's hit points, shows them on two text labels and tints the sprite by health band
 * from MapController. Each ball or temp-ball collision lowers health by one and pulses the labels.
 * At zero the brick reports itself to MapController once, plays a destroy effect chosen by its
 * shape and hides itself. Refresh sets new health for reuse, and ChangeColor cycles through
 * ColorManager's palette instead.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class BrickController : MonoBehaviour
{
    #region FIELD DECLARATION : INTEGER
    public int id;
    public int health;

    #endregion

    #region FIELD DECLARATION : SPRITE RENDERER
    public SpriteRenderer spriteRenderer;
    public Sprite defautSprite;

    #endregion

    #region FIELD DECLARATION : COLOR
    public Color color1;
    public Color color2;
    public Color color3;
    public Color color4;
    public Color color5;
    public Color color6;
    public Color color7;
    public Color color8;
    public Color color9;
    public Color color10;

    #endregion

    #region FIELD DECLARATION : TEXT MESH PRO

    public TextMeshPro txtHealth;
    public TextMeshPro txtHealth2;

    #endregion

    #region FIELD DECLARATION : BOOL

    public bool isCircle;
    public bool isTriangle;

    /// <summary>
    /// Ensures DecreaseBrickNumber runs at most once per enable.
    /// </summary>
    private bool isDecresase = false;
    #endregion

    /// <summary>
    /// Palette index advanced by ChangeColor and passed to the destroy effect.
    /// </summary>
    private int numColor = 0;



    public void Start()
    {
        OnUpdateUIHealth();
        ChangeBrickColor();
    }

    public void OnEnable()
    {
        isDecresase = false;
        OnUpdateUIHealth();
        ChangeBrickColor();
    }

    public void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("Ball") || coll.gameObject.CompareTag("TempBall"))
        {
            health--;
            OnUpdateUIHealth();
            // StartCoroutine needs an active object, so a hit on an inactive brick still updates
            // health but skips the pulse.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(HitBallEffect());
            }
            // Only the hit that brings health to exactly zero destroys the brick.
            if (health == 0)
            {
                if (!isDecresase)
                {
                    MapController.Instance.DecreaseBrickNumber();
                    isDecresase = true;
                }
                // Shape code for the effect is 1 for circle, 2 for triangle and 0 otherwise;
                // circle wins if both flags are set.
                if (isCircle)
                {
                    EffectBrick.instance.PlayEffectDestroyBrick(gameObject, numColor, 1);
                }
                else if (isTriangle)
                {
                    EffectBrick.instance.PlayEffectDestroyBrick(gameObject, numColor, 2);
                }
                else
                {
                    EffectBrick.instance.PlayEffectDestroyBrick(gameObject, numColor, 0);
                }
                gameObject.SetActive(false);
            }
        }
    }

    IEnumerator HitBallEffect()
    {
        txtHealth.transform.DOScale(new Vector3(1.3f, 1.3f, 1), 0.04f).OnComplete(() =>
        {
            txtHealth.transform.DOScale(new Vector3(1, 1, 1), 0.06f);
        });
        txtHealth2.transform.DOScale(new Vector3(1.3f, 1.3f, 1), 0.04f).OnComplete(() =>
        {
            txtHealth2.transform.DOScale(new Vector3(1, 1, 1), 0.06f);
        });
        // After a short wait, recolours to the band for the new health.
        yield return new WaitForSeconds(0.01f);
        ChangeBrickColor();
    }

    public void Refresh(int health)
    {
        this.health = health;
        OnUpdateUIHealth();
        ChangeBrickColor();
    }

    public void OnUpdateUIHealth()
    {
        txtHealth.text = health.ToString();
        txtHealth2.text = health.ToString();
    }

    public void ChangeBrickColor()
    {
        if (MapController.Instance == null) return;
        // Picks the first entry whose key is at least the health; with keys 5, 10 and 20
        // enumerated in that order, health 7 takes the colour at 10. If no key fits, the colour is
        // left unchanged.
        foreach (var color in MapController.Instance.colorHealths)
        {
            if (health <= color.Key)
            {
                spriteRenderer.color = color.Value;
                break;
            }
        }
    }

    public void ChangeColor()
    {
        Debug.Log("Change Color");
        numColor++;
        // Wraps the index; with 5 palette colours, 5 becomes 0.
        if(numColor >= ColorManager.instance.listColorBrick.Length)
        {
            numColor = numColor % ColorManager.instance.listColorBrick.Length;
        }
        spriteRenderer.color = ColorManager.instance.listColorBrick[numColor];
    }

}
