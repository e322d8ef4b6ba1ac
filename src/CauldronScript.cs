/*
 * Holds up to four element codes, one per slot, and turns them into a cooked recipe on a
 * one-second timer. The TakeOrb wrappers fill the first empty slot with codes 1 to 4, and
 * CookRecipe starts the timer that raises CounterRecipe. Each frame, Update mirrors the slots onto
 * child markers and moves a full set into CookedMagic once the counter reaches RecipeIsCooked. It
 * wipes everything once the counter reaches RecipeIsCooked plus ExplosionRecipeTimer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CauldronScript : MonoBehaviour
{

   
    public int[] CookedMagic;
    [SerializeField]
    private int CauldronIndex;
    public int[] Orb = new int[4];
    public int FirstOrb {
        get => Orb[0];
        set => Orb[0] = value;
    }

    public int SecondOrb {
        get => Orb[1];
        set => Orb[1] = value;
    }

    public int ThirdOrb {
        get => Orb[2];
        set => Orb[2] = value;
    }

    public int ForthOrb {
        get => Orb[3];
        set => Orb[3] = value;
    }

    public bool CauldronIsFree = true;
    public bool cauldronIsCooking = false;
    public float CounterRecipe = 0;

    public float RecipeIsCooked = 10;
    public float ExplosionRecipeTimer = 10;
    public bool CauldronHasAMagic = false;

    public float MalusCooking = 0;
    // Start is called before the first frame update
    void Start() {
        
    }

    void Update()
    {
      
        // Adding an orb subtracts this value, so it halves cooking progress: a counter of 6 drops
        // to 3.
        MalusCooking = CounterRecipe * 0.5f;
        if (CounterRecipe < 0) {
             CounterRecipe = 0;
        }
        // With the defaults this threshold is 20 ticks; stopping the timer and clearing the flag
        // lets CookRecipe start it again.
        if (CounterRecipe >= (RecipeIsCooked + ExplosionRecipeTimer) ) {
            StopCookingTimer();
            cauldronIsCooking = false;
        }



        for (int i = 0; i < Orb.Length; i++) {
            // Child index is (colour-1)*4+slot, so children 0-15 are one marker per colour per
            // slot. A slot shows its colour's marker and hides the other three; empty, it hides all.
            for (int colour = 1; colour <= 4; colour++) {
                transform.GetChild((colour-1)*4+i).gameObject.SetActive(Orb[i] == colour);
            }
        }

        // The slots are emptied afterwards, so this block runs once per batch. The counter is not
        // reset, so it keeps climbing toward the explosion threshold.
        if (CounterRecipe >= RecipeIsCooked && Orb[3] != 0) {
            CauldronHasAMagic = true;
            CauldronIsFree = false;
      
            CookedMagic = new int[4];

            for (int i = 0; i < Orb.Length; i++) {
                CookedMagic[i] = Orb[i];
            }


            transform.GetChild(16).gameObject.SetActive(true);

            Debug.Log("Pallette = " + string.Join("", new List<int>(CookedMagic).ConvertAll(i => i.ToString()).ToArray()));

            for (int i = 0; i < Orb.Length; i++) {
                Orb[i] = 0;

            }
        }

        if (CounterRecipe >= (RecipeIsCooked+ ExplosionRecipeTimer)) {
            for (int i=0; i < Orb.Length; i++) {
                Orb[i] = 0;

            }


            CounterRecipe = 0;

            CookedMagic = new int[4];

            transform.GetChild(16).gameObject.SetActive(false);
            CauldronHasAMagic = false;
            Debug.Log("BOOOOM");
        }
    }

    public void ClearCauldron() {
        Debug.Log("AAA");
        CauldronIsFree = true;
        CauldronHasAMagic = false;
        transform.GetChild(16).gameObject.SetActive(false);
        
    }

    void TakeOrb(int codeElement) {
        CounterRecipe -= MalusCooking;
        int i = 0;
        Boolean find = false;
        // Fills the first empty slot: [1,2,0,0] plus water gives [1,2,2,0]. With all four slots
        // filled nothing is stored, but the malus has still been applied.
        while (i < Orb.Length && !find) {
            if (Orb[i] == 0) {
                                
                Orb[i] = codeElement;
                find = true;
            }
            i++;
        }
        if (!find) {
            Debug.Log("ESPLOSIONE");
        }
    }


    public void TakeOrbFire() {
        TakeOrb(1);
    }

    public void TakeOrbWater() {
        TakeOrb(2);
    }

    public void TakeOrbNature() {
        TakeOrb(3);
    }

    public void TakeOrbZot() {
        TakeOrb(4);
    }


    public void CookRecipe() {
        
      
        // The cooking flag stops a second InvokeRepeating from being stacked, which would add two
        // ticks per second.
        if (Orb[0] != 0 && !cauldronIsCooking) {
            cauldronIsCooking = true;
            InvokeRepeating("CookingTimer", 1.0f, 1f);

        }
    }

    void CookingTimer() {
        if(CounterRecipe!= (RecipeIsCooked + ExplosionRecipeTimer))
        CounterRecipe++;
        
     }

    public void StopCookingTimer() {
        // Cancels every pending Invoke on this component, not only CookingTimer.
        CancelInvoke();

    }
}
