/*
 * Flashes a full-screen image: StartFade sets its alpha to intensity, and Update lowers the alpha
 * by speed per second until it drops below zero, then hides it and stops.
 */
using UnityEngine;

public class FadeRed : MonoBehaviour
{
   public bool on;
   public float intensity;
   public float speed;
   private float t;

   private Color cimg;

   private void Awake() {
      t = 0;
      GetComponent<UnityEngine.UI.Image>().color = new Color(1f,1f,1f, 0);
   }

      // начало затемнения
   public void StartFade() {
      GetComponent<UnityEngine.UI.Image>().color = new Color(1f,1f,1f, intensity);
         // загрузка параметра- интенсивности(к концу изображения становится обычным)
      t = intensity;//сила краснения(край изображения становится нормальным)
         // запуск обновления
      on = true;
   }

   void Update () 
   {
      if(on) {

            // E.g. intensity 0.6 with speed 1.2 fades out in half a second.
            t -= Time.deltaTime * speed;
            GetComponent<UnityEngine.UI.Image>().color = new Color(1f,1f,1f, t);
         
         if(t < 0) {
            t = 0;
            GetComponent<UnityEngine.UI.Image>().color = new Color(1f,1f,1f, 0);
            on = false;
         }
      }
   }

}
