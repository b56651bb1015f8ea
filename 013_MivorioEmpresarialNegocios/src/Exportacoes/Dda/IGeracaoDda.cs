using System.Text;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Dda;

/// <summary>
/// Builds the text of a DDA bank file.
/// </summary>
public interface IGeracaoDda
{

    /// <summary>
    /// Gera os segmentos do DDA
    /// </summary>
    StringBuilder GerarSegmentos();

    /// <summary>
    /// Gera o Arquivo DDA
    /// </summary>
    StringBuilder GerarDda();
}
