/*
 * Contract for an async step that marks cancelled records without Kardex. It is switched by an
 * isEstoqueImportacaoDados flag, which the queue-loading contract can query, and takes optional
 * structured progress.
 */
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.Interfaces;

public interface IServerAppRecalculoEstoqueCanceladosServico : IAutoInjecao
{
    Task<ServicoResposta> MarcarCanceladosSemKardexAsync(bool isEstoqueImportacaoDados, IProgress<DadosProgressoRecalculo> progresso = null);
}
