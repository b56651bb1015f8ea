/*
 * Contract that updates the almoxarifado Kardex from already processed MaterialEstoqueFila items,
 * the entry type the queue loader returns. Progress is reported as optional
 * DadosProgressoRecalculo.
 */
using Mivorio.Empresarial.BD.Tabelas.ServerApp;
using Mivorio.Empresarial.Entities.Estoque.RecalculoEstoque;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Estoque.Interfaces;

public interface IServerAppRecalculoEstoqueKardexAlmoxarifadoServico : IAutoInjecao
{
    Task<ServicoResposta> AtualizarKardexAlmoxarifadoAsync(List<MaterialEstoqueFila> itensProcessados, IProgress<DadosProgressoRecalculo> progresso = null);
}
