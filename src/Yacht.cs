/*
 * Groups a yacht's identity, class, purchase and upgrade prices, style, and its specifications
 * keyed by integer. It sums the specification ratings into one total.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Yacht
{
	public Dictionary<int, Specification> Specification
	{
		get{return m_specifications;}
        set { m_specifications = value; }
	}

	public Price Price
	{
		get{return m_price;}
	}
	
	public Price[] PricesOfUpgrade
	{
		get{return m_pricesOfUpgrade;}
	}

	public string Name
	{
        get { return m_name; }
        set{ m_name = value; }
	}

	public int ID
	{
		get{return m_id;}
	}

	public YachtClass YachtClass
	{
		get{return m_yachtClass;}
	}

	public Style Style
	{
		get{return m_style;}
        set { m_style = value; }
    }
	
	private Price m_price;

    private Price[] m_pricesOfUpgrade;

	private string m_name;
	
	private int m_id;

    private YachtClass m_yachtClass;

    private Style m_style;

    /// <summary>
    /// The constructor replaces this initializer with its argument, so passing null leaves the
    /// dictionary null.
    /// </summary>
    private Dictionary<int, Specification> m_specifications = new Dictionary<int, Specification>();
    

	public Yacht(int id, string name, Dictionary<int, Specification> specifications, Price price, YachtClass yachtClass, Price[] pricesOfUpgrade, Style style)
	{
		m_id = id;
        m_specifications = specifications;
		m_name = name;
		m_price = price;
        m_pricesOfUpgrade = pricesOfUpgrade;
        m_yachtClass = yachtClass;
        m_style = style;
	}

    public int GetSpecificationRating()
    {
        int rating = 0;
        foreach (var spec in m_specifications)
        {
            // Each rating is truncated before it is added, so the total can be lower than the
            // rating of the combined values.
            rating += spec.Value.GetRating();
        }
        return rating;
    }
}
