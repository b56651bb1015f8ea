/*
 * Contract for async Kardex cleanup from recalculation filters. It takes an optional string
 * progress reporter and a retroativo flag that defaults to false.
 */
using Mivorio.Empresarial.Negocios.Estoque.RecalculoEstoque.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.Interfaces;

public interface IEmpresarialRecalculoEstoqueLimpezaTabelaKardexServico : IAutoInjecao
{
    Task<ServicoResposta> LimparKardexAsync(FiltrosRecalcularEstoqueEnvioDto filtros, IProgress<string> progresso = null, bool retroativo = false);
}
