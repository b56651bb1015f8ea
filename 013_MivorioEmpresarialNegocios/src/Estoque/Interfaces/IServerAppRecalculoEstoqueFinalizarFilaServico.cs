/*
 * Contract that marks a list of MaterialEstoqueFila entries as processed, asynchronously and with
 * optional DadosProgressoRecalculo progress. The list type matches what CarregarFilaAsync returns.
 */
using Mivorio.Empresarial.BD.Tabelas.ServerApp;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.Interfaces;

public interface IServerAppRecalculoEstoqueFinalizarFilaServico : IAutoInjecao
{
    Task<ServicoResposta> MarcarFilaComoProcessadaAsync(List<MaterialEstoqueFila> fila, IProgress<DadosProgressoRecalculo> progresso = null);
}
