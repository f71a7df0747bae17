/*
 * Groups the turtles of one grid row so they share one life pool. InitializeLife sums their life
 * and gives the total to each member, and Hit deals a forwarded damage amount to every member.
 */
using System.Collections.Generic;

public class TurtleLine
 {
    public FInt Life;
    public bool ApplyDamages;
    public int IndexLine;

    private List<Turtle> m_turtles;

    public TurtleLine()
    {
        m_turtles = new List<Turtle>();
    }

    public void InitializeLife()
    {
        Life = FInt.Zero;
        foreach (Turtle turtle in m_turtles)
        {
            Life += turtle.Life;
        }

        foreach (Turtle turtle in m_turtles)
        {
            turtle.Life = Life;
            turtle.PreviousLife = Life;
        }
    }

    /// <summary>
    /// ApplyDamages stays true during the pass so nested hits do not forward again. Invulnerable
    /// turtles are opened briefly so closed shells still take the shared damage.
    /// </summary>
    public void Hit(FInt damage)
    {
        ApplyDamages = true;
        for (int i = 0; i < m_turtles.Count; i++)
        {
            Turtle turtle = m_turtles[i];
            if (turtle.Invulnerable)
            {
                turtle.Invulnerable = false;
                turtle.Hit(damage, null, AttackerStamp.Normal);
                turtle.Invulnerable = true;
            }
            else
            {
                turtle.Hit(damage, null, AttackerStamp.Normal);
            }
        }
        ApplyDamages = false;
    }

    public void Add(Turtle turtle, int index)
    {
        m_turtles.Add(turtle);
        turtle.Line = this;
        turtle.Line.IndexLine = index;
    }
 }
