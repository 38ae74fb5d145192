/*
 * Maps TutorialStepData to the TutorialSteps table, calling Auto() first and then setting the name
 * and a key on BaseEntity's ID.
 */
using System;
using System.Linq.Expressions;
using DominoRun.Data.Embedded;


namespace DominoRun.DataProviders.Orm.Mapping
{
    public class TutorialStepDataMapping : Taldaza.Data.Mapping.TableMapping<TutorialStepData>
    {
        public TutorialStepDataMapping()
        {
            ParameterExpression lambdaParameter = Expression.Parameter(typeof(TutorialStepData), "i");

            Auto();
            Name("TutorialSteps");
            // The parameter i is read by the property access and also listed as the lambda's
            // parameter, so the expression forms i => i.ID. The second argument is 0.
            SetPrimaryKey(
                Expression.Lambda<Func<TutorialStepData, long>>(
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
