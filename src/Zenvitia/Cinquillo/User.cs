/*
 * Serializable player record with a name and a score that starts at zero and grows through
 * AddPoint.
 */
using System;
using UnityEngine;

namespace Zenvitia.Cinquillo
{
    [Serializable]
    public class User
    {

        public User()
        {
            score = 0;
        }

        public int score { get; set; } //puntaje obtenido en Home


        public string name { get; set; } //Nombre de usuario

        public void AddPoint(int point)
        {
            score += point;
        }

    }

}
