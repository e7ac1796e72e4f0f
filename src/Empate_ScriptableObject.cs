/*
 * Asset for one result screen: a title picked from four outcomes, plus textures for the player's
 * and the enemy's choice, each readable and writable through a property.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Empate", menuName = "Empate")]
public class Empate_ScriptableObject : ScriptableObject
{
    [SerializeField] private Titulo titulo;
    public enum Titulo { Victoria, Derrota, Empate_Victoria, Empate_Derrota };
    [SerializeField] private Texture opcion_player;
    [SerializeField] private Texture opcion_enemigo;
    public Titulo Titulo1 { get => titulo; set => titulo = value; }
    public Texture Opcion_player { get => opcion_player; set => opcion_player = value; }
    public Texture Opcion_enemigo { get => opcion_enemigo; set => opcion_enemigo = value; }
}
