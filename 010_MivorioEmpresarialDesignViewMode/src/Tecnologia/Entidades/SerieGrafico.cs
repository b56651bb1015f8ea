using System.Collections.ObjectModel;

namespace Mivorio.Empresarial.Design.Tecnologia.Entidades
{
    /// <summary>
    /// One series of a chart: its name and its points.
    /// </summary>
    public class SerieGrafico<TArgumento, TValor>
    {
        public string Descricao { get; set; }
        public ObservableCollection<ValorSerie<TArgumento, TValor>> Valores { get; set; }
    }

    /// <summary>
    /// One point of a chart series: the argument (x) and its value (y).
    /// </summary>
    public class ValorSerie<TArgumento, TValor>
    {
        public ValorSerie(TArgumento argumento, TValor valor)
        {
            Argumento = argumento;
            Valor = valor;
        }

        public TArgumento Argumento { get; }
        public TValor Valor { get; }
    }
}
