/*
 * Sets how TutorialConditionData is stored: in the TutorialConditions table, with Auto() applied
 * before the name and key are set.
 */
using System;
using System.Linq.Expressions;
using DominoRun.Data.Embedded;

namespace DominoRun.DataProviders.Orm.Mapping
{
    public class TutorialConditionDataMapping : Taldaza.Data.Mapping.TableMapping<TutorialConditionData>
    {
        public TutorialConditionDataMapping()
        {
            ParameterExpression lambdaParameter = Expression.Parameter(typeof(TutorialConditionData), "i");

            Auto();
            Name("TutorialConditions");
            // The primary key is the ID property inherited from BaseEntity, reached through its
            // getter as i => i.ID. default(long) passes 0 as the second argument.
            SetPrimaryKey(
                Expression.Lambda<Func<TutorialConditionData, long>>(
                    Expression.Property(
                        lambdaParameter,
                        typeof (DominoRun.Data.BaseEntity).GetMethod("get_ID", new System.Type[] {})
                    ),

                    lambdaParameter
                ),

                default(long)
            );
        }
    }
}
