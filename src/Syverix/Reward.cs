/*
 * Holds the four amounts a reward grants: soft currency, hard currency, experience and reputation,
 * each defaulting to 0. The fields are public and are also exposed through matching properties,
 * and the type is marked Serializable. The copy constructor builds a separate instance, which
 * ZoneModel uses so that each zone gets its own Reward objects.
 */
using System;

namespace Syverix
{
	[Serializable]
    public class Reward
	{
        public int m_valueSoftCurrency;
        public int m_valueHardCurrency;
        public int m_valueExperience;
        public int m_valueReputation;

        public Reward(int valueSoftCurrency = 0, int valueHardCurrency = 0, int valueExperience = 0, int valueReputation = 0)
        {
            m_valueSoftCurrency = valueSoftCurrency;
            m_valueHardCurrency = valueHardCurrency;
            m_valueExperience = valueExperience;
            m_valueReputation = valueReputation;
        }

        public Reward(Reward reward)
        {
            // Copies through the properties. Since every value is an int, the new instance shares
            // no state with its source.
            m_valueSoftCurrency = reward.ValueSoftCurrency;
            m_valueHardCurrency = reward.ValueHardCurrency;
            m_valueExperience = reward.ValueExperience;
            m_valueReputation = reward.ValueReputation;
        }

        public int ValueSoftCurrency
        {
            get
            {
                return m_valueSoftCurrency;
            }
            set
            {
                m_valueSoftCurrency = value;
            }
        }

        public int ValueHardCurrency
        {
            get
            {
                return m_valueHardCurrency;
            }
            set
            {
                m_valueHardCurrency = value;
            }
        }

        public int ValueExperience
        {
            get
            {
                return m_valueExperience;
            }
            set
            {
                m_valueExperience = value;
            }
        }

        public int ValueReputation
        {
            get
            {
                return m_valueReputation;
            }
            set
            {
                m_valueReputation = value;
            }
        }
	}
}
