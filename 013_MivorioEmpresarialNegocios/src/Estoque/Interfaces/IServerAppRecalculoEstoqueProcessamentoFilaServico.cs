/*
 * Contract for loading the MaterialEstoqueFila queue that the Kardex and finalize contracts take
 * as input. It also has a separate async query for the isEstoqueImportacaoDados flag that the
 * cancelled-records step needs.
 */
using Mivorio.Empresarial.BD.Tabelas.ServerApp;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.Interfaces;

public interface IServerAppRecalculoEstoqueProcessamentoFilaServico : IAutoInjecao
{
    Task<ServicoResposta<List<MaterialEstoqueFila>>> CarregarFilaAsync(IProgress<DadosProgressoRecalculo> progresso = null);

    Task<bool> ObterIsEstoqueImportacaoDadosAsync();
}
