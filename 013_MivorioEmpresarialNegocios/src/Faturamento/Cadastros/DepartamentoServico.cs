/*
 * Keeps department detail rows, each a value with a validity period, for the company and branch
 * fixed at construction. It also reads a department's available balance through a separate lookup
 * service. A new row takes the current row count plus one as its item number, so item numbers are
 * expected to run 1..n. ReordenarSequencialCodigosItens restores that sequence by renumbering rows
 * in Codigo order.
 */
namespace Mivorio.Empresarial.Negocios.Faturamento.Cadastros;

using System;
using System.Collections.Generic;
using System.Linq;

using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Cadastro;
using Mivorio.Empresarial.Repositorio.Faturamentos.Cadastros;

public class DepartamentoServico
{
    private readonly BancoContextoBase _contexto;
    private readonly BuscarDepartamentoServico _buscarDepartamentoServico;
    /// <summary>
    /// Written into both the creator and last-updater columns of each row built by
    /// NovoDetalhamento.
    /// </summary>
    private readonly int _codigoUsuario;
    /// <summary>
    /// Company and branch filter every detail query here and are copied into new rows.
    /// DeletarRegistroById and the balance lookup do not use them.
    /// </summary>
    private readonly int _codigoFilial;
    private readonly int _codigoEmpresa;

    public DepartamentoServico(BancoContextoBase contexto,
        int codigoUsuario,
        int codigoFilial,
        int codigoEmpresa)
    {
        _contexto = contexto;
        _codigoUsuario = codigoUsuario;
        _codigoFilial = codigoFilial;
        _codigoEmpresa = codigoEmpresa;
        _buscarDepartamentoServico = new BuscarDepartamentoServico(contexto);
    }

    /// <summary>
    /// Returns the first row the lookup yields, or null when it yields none.
    /// </summary>
    public DadosDepartamentoSaldo BuscarDepartamentoSaldoDisponivelPorId(int codigoDepartamento)
    {
        return _buscarDepartamentoServico
            .BuscarDepartamentoSaldoDisponivelPorId(codigoDepartamento)
            .FirstOrDefault();
    }

    public void AtualizarDetalhamento(
        int codigoDepartamento,
        int codigoItem,
        DateTime dataInicial,
        DateTime dataFinal,
        decimal valor)
    {
        // If no row matches this department and item in this company and branch, the method ends
        // without writing or signaling anything.
        var departamentoDetalhamento = BuscarDetalhamentoPorCodigoItem(codigoDepartamento, codigoItem);

        if (departamentoDetalhamento != null)
        {
            departamentoDetalhamento.DataInicio = dataInicial;
            departamentoDetalhamento.DataFinal = dataFinal;
            departamentoDetalhamento.Valor = valor;
            departamentoDetalhamento.DataAtualizacao = DateTime.Now;

            _contexto.Atualizar(departamentoDetalhamento);
        }
    }

    public DepartamentoDetalhamento InserirNovoDetalhamento(
        int codigoDepartamentoVinculo,
        DateTime dataInicial,
        DateTime dataFinal,
        decimal valor)
    {
        // Any exception while building or inserting the row is swallowed and shows only as a null
        // return, so callers must check for null.
        try
        {
            var novoDepartamentoDetalhamento = NovoDetalhamento(codigoDepartamentoVinculo, dataInicial, dataFinal, valor);

            _contexto.Inserir(novoDepartamentoDetalhamento);

            return novoDepartamentoDetalhamento;
        }
        catch
        {
            return null;
        }
    }

    public DepartamentoDetalhamento BuscarDetalhamentoPorCodigoItem(int codigoDepartamento, int codigoItem)
    {
        // Returns null when no row matches.
        return _contexto
            .BuscarTodosRegistros<DepartamentoDetalhamento>(x => x.CodigoDepartamento == codigoDepartamento
                                                                && x.CodigoItem == codigoItem
                                                                && x.CodigoEmpresa == _codigoEmpresa
                                                                && x.CodigoFilial == _codigoFilial)
            .FirstOrDefault();
    }

    public List<DepartamentoDetalhamento> BuscarListaDetalhamento(int codigoDepartamentoVinculo)
    {
        return _contexto
            .BuscarTodosRegistros<DepartamentoDetalhamento>(x => x.CodigoDepartamento == codigoDepartamentoVinculo
                                                                && x.CodigoEmpresa == _codigoEmpresa
                                                                && x.CodigoFilial == _codigoFilial)
            .ToList();
    }

    public void DeletarRegistroById(int codigo)
    {
        // The row is found by its Codigo alone, without the company and branch filter.
        _contexto.Deletar(_contexto
            .BuscarTodosRegistros<DepartamentoDetalhamento>(x => x.Codigo == codigo)
            .FirstOrDefault());
    }

    /// <summary>
    /// Gives the department's rows item numbers 1, 2, 3... in ascending Codigo order and saves each
    /// one. Example: Codigo 10, 12, 15 with items 1, 3, 4 become items 1, 2, 3.
    /// </summary>
    public void ReordenarSequencialCodigosItens(int codigoDepartamentoVinculo)
    {
        var sequencial = 1;

        var listaDetalhamento = BuscarListaDetalhamento(codigoDepartamentoVinculo);

        foreach (var detalhamento in listaDetalhamento.OrderBy(x => x.Codigo))
        {
            detalhamento.CodigoItem = sequencial;

            _contexto.Atualizar(detalhamento);

            sequencial++;
        }
    }

    public List<DepartamentoDetalhamento> BuscarDepartamentoUsuario(int codigoUsuario)
    {
        // Pairs each permission row with every detail row of its department. It keeps pairs for
        // the given user in this company and branch whose period includes now, with both ends
        // inclusive. Several permission rows for one department repeat the same detail row.
        return _contexto.UsuarioDepartamentosPermissoes
            .Join(_contexto.DepartamentosDetalhamentos,
                departamentoPermissoes => departamentoPermissoes.cdDepartamento,
                departamentoDetalhamento => departamentoDetalhamento.CodigoDepartamento,
                (departamentoPermissoes, departamentoDetalhamento) => new
                {
                    departamentoPermissoes,
                    departamentoDetalhamento
                })
            .Where(h => h.departamentoPermissoes.cdCodusuario == codigoUsuario
                        && h.departamentoDetalhamento.CodigoEmpresa == _codigoEmpresa
                        && h.departamentoDetalhamento.CodigoFilial == _codigoFilial
                        && h.departamentoDetalhamento.DataFinal >= DateTime.Now
                        && h.departamentoDetalhamento.DataInicio <= DateTime.Now)
            .Select(h => h.departamentoDetalhamento)
            .ToList();
    }

    private DepartamentoDetalhamento NovoDetalhamento(
        int codigoDepartamentoVinculo,
        DateTime dataInicial,
        DateTime dataFinal,
        decimal valor)
    {
        return new DepartamentoDetalhamento()
        {
            CodigoEmpresa = _codigoEmpresa,
            CodigoFilial = _codigoFilial,
            CodigoDepartamento = codigoDepartamentoVinculo,
            CodigoItem = BuscarListaDetalhamento(codigoDepartamentoVinculo).Count + 1,
            Valor = valor,
            DataInicio = dataInicial,
            DataFinal = dataFinal,
            CodigoUsuario = _codigoUsuario,
            CodigoUsuarioAtualizou = _codigoUsuario,
            DataCadastro = DateTime.Now,
            DataAtualizacao = DateTime.Now
        };
    }
}
