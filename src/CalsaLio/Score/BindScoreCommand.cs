/*
 * Registers the two score signals and ScoreModel as single shared instances visible across Strange
 * contexts. Every injection of IScoreModel therefore gets the same model and signals. It also
 * binds BestScoreView to its mediator.
 */
using CalsaLio.Strange;

namespace CalsaLio.Score
{
    public class BindScoreCommand : HBindCommand
    {
        public override void Execute()
        {
            injectionBinder.
                Bind<OnCurrentScoreChangeSignal>().
                ToSingleton().
                CrossContext();
                
            injectionBinder.
                Bind<OnBestScoreChangeSignal>().
                ToSingleton().
                CrossContext();

            injectionBinder.
                Bind<IScoreModel>().
                To<ScoreModel>().
                ToSingleton().
                CrossContext();

            mediationBinder.
                BindView<BestScoreView>().
                ToMediator<BestScoreMediator>();
        }
    }
}
