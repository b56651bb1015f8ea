/*
 * Contract for linking naturezas to accounting tables. Each of the two searches takes campo,
 * metodo and texto filters, and the natureza search also takes an int branch code. GravarVinculos
 * saves the links for a list of naturezas under one branch.
 */
using Mivorio.Empresarial.Negocios.Contabilidade.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Contabilidade.Interfaces;

public interface IVincularTabelaContabilNaturezaServico : IAutoInjecao
{
    ServicoResposta<List<NaturezaVinculoDto>> ObterRegistrosNaturezas(string campo, string metodo, string texto, int codigoFilial);

    ServicoResposta<List<TabelaContabilVinculoDto>> ObterRegistrosTabelasContabeis(string campo, string metodo, string texto);

    ServicoResposta GravarVinculos(List<NaturezaVinculoDto> naturezas, int codigoFilial);
}
