/*
 * Contract that updates the stock Kardex for a MaterialEstoqueFila processing queue
 * asynchronously. Progress is reported as DadosProgressoRecalculo and may be left null.
 */
using Mivorio.Empresarial.BD.Tabelas.ServerApp;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.Interfaces;

public interface IServerAppRecalculoEstoqueKardexEstoqueServico : IAutoInjecao
{
    Task<ServicoResposta> AtualizarKardexEstoqueAsync(List<MaterialEstoqueFila> filaProcessamento, IProgress<DadosProgressoRecalculo> progresso = null);
}
