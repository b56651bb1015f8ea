using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Negocios.Fcp.Dtos;
using Mivorio.Empresarial.Negocios.Fcp.Enum;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Mivorio.Empresarial.Repositorio.Estoque.Cadastros;
using Mivorio.Empresarial.Repositorio.Fcp;
using Mivorio.Empresarial.Repositorio.Materiais;

namespace Mivorio.Empresarial.Negocios.Fcp;

/// <summary>
/// Serviço responsável pelo cálculo de FCP (Fundo de Combate à Pobreza) e FCP ST
/// para operações fiscais realizadas no Mivorio.
/// </summary>
public class FcpServico
{
    private readonly BancoContextoBase _contexto;
    private readonly int _codigoFilial;
    private readonly int _codigoEmpresa;

    private readonly BuscaEntidadeServico _buscaEntidadeServico;
    private readonly BuscaMaterialServico _buscaMaterialServico;
    private readonly BuscarDifalFcpEstadoServico _buscaMaterialFcpServico;
    private readonly BuscaContabilidade _buscaContabilidade;

    public FcpServico(BancoContexto bancoContexto, int codigoFilial, int codigoEmpresa)
    {
        _contexto = bancoContexto;
        _codigoFilial = codigoFilial;
        _codigoEmpresa = codigoEmpresa;

        _buscaEntidadeServico = new BuscaEntidadeServico(bancoContexto);
        _buscaMaterialServico = new BuscaMaterialServico(bancoContexto);
        _buscaMaterialFcpServico = new BuscarDifalFcpEstadoServico(bancoContexto);
        _buscaContabilidade = new BuscaContabilidade(bancoContexto);
    }

    /// <summary>
    /// Calcula o FCP e o FCP ST para os itens de pedidos, orçamentos, notas de vendas e outras notas
    /// Este método deve ser chamado após a finalização dos cálculos dos outros impostos
    /// </summary>
    public void CalcularImpostosFcpFcpSt(int codigoLancamento, int codigoItem, int codigoMaterial, int codigoNatureza, int codigoCliente, OrigemLancamento origem, bool cabecalho = false)
    {
        // Both values are computed before anything is stored, so a zero FCP or FCP ST is still
        // written, which clears any earlier value on the item.
        var calcularFcp = CalcularFcp(codigoLancamento, codigoItem, codigoMaterial, codigoNatureza, codigoCliente, origem);
        var calcularFcpSt = CalcularFcpSt(codigoLancamento, codigoItem, codigoMaterial, codigoNatureza, codigoCliente, origem);

        // An origin outside the four listed cases stores nothing, even though both calculations
        // have already run.
        switch (origem)
        {
            case OrigemLancamento.Pedido:
                new DadosFcpPedidoItemRepositorio(this._contexto, codigoLancamento, codigoItem, this._codigoEmpresa, calcularFcp.PercentualFcp, calcularFcp.ValorFcp, calcularFcpSt.PercentualFcpSt, calcularFcpSt.ValorFcpSt, cabecalho);
                break;
            case OrigemLancamento.Orcamento:
                new DadosFcpOrcamentoItemRepositorio(this._contexto, codigoLancamento, codigoItem, calcularFcp.PercentualFcp, calcularFcp.ValorFcp, calcularFcpSt.PercentualFcpSt, calcularFcpSt.ValorFcpSt, cabecalho);
                break;
            case OrigemLancamento.NotaVenda:
                new DadosFcpNotaVendaItemRepositorio(this._contexto, codigoLancamento, codigoItem, this._codigoEmpresa, calcularFcp.PercentualFcp, calcularFcp.ValorFcp, calcularFcpSt.PercentualFcpSt, calcularFcpSt.ValorFcpSt, cabecalho);
                break;
            case OrigemLancamento.OutrasNotas:
                new DadosFcpOutrasNotasItemRepositorio(this._contexto, codigoLancamento, codigoItem, this._codigoEmpresa, calcularFcp.PercentualFcp, calcularFcp.ValorFcp, calcularFcpSt.PercentualFcpSt, calcularFcpSt.ValorFcpSt, cabecalho);
                break;
        }
    }

    /// <summary>
    /// Calcula o FCP (Fundo de Combate à Pobreza) para os itens de pedidos, orçamentos, notas de vendas e outras notas
    /// Este método deve ser chamado após a finalização dos cálculos dos outros impostos
    /// </summary>
    /// <returns>O valor total de FCP, pode ser utilizado como valor de desconto nos itens do lançamento
    public CalcularFcpRetornoDto CalcularFcp(int codigoLancamento, int codigoItem, int codigoMaterial, int codigoNatureza, int codigoCliente, OrigemLancamento origem)
    {
        var percentualFcp = CalcularPercentualFcp(codigoMaterial, codigoNatureza, codigoCliente);

        // Zero or a negative rate returns an empty result (value 0, rate 0) without reading the
        // item table.
        if (percentualFcp <= 0) return new CalcularFcpRetornoDto();

        var nomesTabelas = BuscarTabelaItens(origem);
        var nomeTabelaItens = nomesTabelas.Item1;
        var campoCodigoDocumento = nomesTabelas.Item2;

        // Example: an ICMS base of 1000.00 at a 2% rate gives an FCP of 20.00.
        var valorTotalFcp = ObterValorDecimal(nomeTabelaItens, campoCodigoDocumento, codigoLancamento, codigoMaterial, codigoItem, "VL_BASE_ICMS") * percentualFcp / 100;

        return new CalcularFcpRetornoDto(valorTotalFcp, percentualFcp);
    }

    /// <summary>
    /// Calcula o FCP ST (Fundo de Combate à Pobreza por Substituição Tributária) para os itens de pedidos, orçamentos, notas de vendas e outras notas
    /// Este método deve ser chamado após a finalização dos cálculos dos outros impostos
    /// </summary>
    /// <returns>O valor total de FCP ST
    public CalcularFcpStRetornoDto CalcularFcpSt(int codigoLancamento, int codigoItem, int codigoMaterial, int codigoNatureza, int codigoCliente, OrigemLancamento origem)
    {
        // The client's state code leaves here as 0 unless the FCP ST conditions hold, so the Rio
        // Grande do Sul adjustment below only sees a real state in that case.
        var percentualFcpSt = CalcularPercentualFcpSt(codigoMaterial, codigoNatureza, codigoCliente, out int codigoEstadoCliente);

        if (percentualFcpSt <= 0) return new CalcularFcpStRetornoDto();

        var nomesTabelas = BuscarTabelaItens(origem);
        var nomeTabelaItens = nomesTabelas.Item1;
        var campoCodigoDocumento = nomesTabelas.Item2;

        var material = _buscaMaterialServico.BuscarMaterial(codigoMaterial);

        var valorBaseIcmsSt = ObterValorDecimal(nomeTabelaItens, campoCodigoDocumento, codigoLancamento, codigoMaterial, codigoItem, "VL_BASE_ICMS_SUBST");

        // The base is adjusted before the rate is applied, so any reduction is undone first.
        valorBaseIcmsSt = AjustarBaseIcmStRioGrandeDoSul(nomeTabelaItens, campoCodigoDocumento, codigoLancamento, codigoItem, codigoEstadoCliente, valorBaseIcmsSt, material);

        var valorTotalFcpSt = valorBaseIcmsSt * percentualFcpSt / 100;

        // This repeats the whole FCP calculation, lookups included. FCP ST is charged only on
        // whatever exceeds the plain FCP.
        var valorFcpCalculado = CalcularFcp(codigoLancamento, codigoItem, codigoMaterial, codigoNatureza, codigoCliente, origem).ValorFcp;

        // Example: a base of 1200 at 2% gives 24; after subtracting an FCP of 20, 4 remains.
        valorTotalFcpSt -= valorFcpCalculado;

        // Negative results are clamped so that a plain FCP larger than the ST amount never
        // produces a credit.
        if (valorTotalFcpSt < 0)
        {
            valorTotalFcpSt = 0;
        }

        return new CalcularFcpStRetornoDto(valorTotalFcpSt, percentualFcpSt);
    }

    /// <summary>
    /// Calcula o percentual de FCP que deve ser aplicado
    /// </summary>
    /// <returns>Percentual de FCP que deve ser aplicado
    public decimal CalcularPercentualFcp(int codigoMaterial, int codigoNatureza, int codigoCliente)
    {
        var material = this._buscaMaterialServico.BuscarMaterial(codigoMaterial);

        if (material == null)
            return 0;

        var entidadeClassificacao = this._buscaEntidadeServico.BuscarEntidadeClassificacao(codigoCliente);

        // A client with no classification record is treated as subject to FCP.
        var utilizaFcp = entidadeClassificacao == null || entidadeClassificacao.CalcularFcp;

        if (material.CalcularFcp && utilizaFcp && NaturezaCalculaFcpFcpSt(codigoNatureza))
        {
            return ObterPercentualFcp(codigoMaterial, codigoCliente, entidadeClassificacao);
        }

        return decimal.Zero;
    }

    /// <summary>
    /// Calcula o percentual de FCP ST que deve ser aplicado
    /// </summary>
    /// <returns>Percentual de FCP ST que deve ser aplicado
    public decimal CalcularPercentualFcpSt(int codigoMaterial, int codigoNatureza, int codigoCliente, out int codigoEstadoCliente)
    {
        codigoEstadoCliente = 0;
        var material = this._buscaMaterialServico.BuscarMaterial(codigoMaterial);

        if (material == null)
            return 0;

        var entidadeClassificacao = this._buscaEntidadeServico.BuscarEntidadeClassificacao(codigoCliente);

        // As with FCP, a missing classification record means FCP ST applies.
        var utilizaFcpSt = entidadeClassificacao == null || entidadeClassificacao.CalcularFcpSt;

        if (material.CalcularFcpSt && utilizaFcpSt && NaturezaCalculaFcpFcpSt(codigoNatureza, true))
        {
            var cliente = this._buscaEntidadeServico.BuscarEntidade(codigoCliente);
            // This assumes the client and its city's state exist; a null lookup here would throw.
            var estado = this._buscaEntidadeServico.BuscarEstadoPorCodigoCidade(cliente.CodigoCidade);
            codigoEstadoCliente = estado.Codigo;

            return BuscarFcpMaterialPorEstado(codigoMaterial, estado);
        }

        return decimal.Zero;
    }

    #region Métodos privados
    /// <summary>
    /// The first value is the item table and the second is the column holding the document key in
    /// that table. An unknown origin gives empty names, which makes the SQL built later invalid.
    /// </summary>
    private (string, string) BuscarTabelaItens(OrigemLancamento origem)
    {
        switch (origem)
        {
            case OrigemLancamento.Pedido:
                return ("TBL_PEDIDOS_ITENS", "CD_PEDIDO");
            case OrigemLancamento.Orcamento:
                return ("TBL_ORCAMENTOS_ITENS", "CD_ORCAMENTO");
            case OrigemLancamento.NotaVenda:
                return ("TBL_NOTAS_FATURAMENTO_ITENS", "CD_LANCAMENTO");
            case OrigemLancamento.OutrasNotas:
                return ("TBL_NOTAS_EMITIDAS_ITENS", "CD_NOTA");
            default:
                return ("", "");
        }
    }

    /// <summary>
    /// Verifica se a situação tributária da natureza permite o cálculo de FCP/FCP ST
    /// </summary>
    /// <returns>Retornará true se a natureza calcula FCP/FCP ST 
    private bool NaturezaCalculaFcpFcpSt(int codigoNatureza, bool isFcpSt = false)
    {
        HashSet<int> codigosSittributaria;

        if (!isFcpSt)
        {
            codigosSittributaria = new HashSet<int>
                {
                    0, // Tributada integralmente
                    10, // Tributada e com cobrança do ICMS por substituição tributária
                    20, // Com redução de base de cálculo
                    51, // Diferimento
                    70, // Com redução de base de cálculo e com cobrança do ICMS por substituição tributária
                    90 // Outras
                };
        }
        else
        {
            codigosSittributaria = new HashSet<int>
                {
                    10, // ICMS cobrado por substituição tributária
                    30, // Isenta ou não tributada com substituição
                    70, // Com redução de base de cálculo e cobrança de ICMS por substituição
                    90, // Outras (conforme necessidade)
                    201, // Tributada com permissão de credito e com cobrança do ICMS por substituição tributária
                    202, // Tributada sem permissão de crédito e com cobrança do ICMS por substituição tributária
                    203, // Isenção para faixa de receita bruta e com cobrança do ICMS por substituição tributária
                    900
                };
        }

        // A missing tax-nature record means neither FCP nor FCP ST is calculated.
        var buscarCfop = this._buscaContabilidade.BuscarCme(codigoNatureza);

        if (buscarCfop == null)
            return false;

        // The tax-situation description must be numeric, or the conversion throws.
        var sittributaria = Convert.ToInt16(buscarCfop.DescricaoSittributaria);

        return codigosSittributaria.Contains(sittributaria);
    }

    private decimal ObterPercentualFcp(int codigoMaterial, int codigoCliente, EntidadeClassificacao entidadeClassificacao)
    {
        var filial = this._buscaEntidadeServico.BuscarEntidadeFilial(_codigoFilial, _codigoEmpresa);
        var cliente = this._buscaEntidadeServico.BuscarEntidade(codigoCliente);


        var estadoCliente = this._buscaEntidadeServico.BuscarEstadoPorCodigoCidade(cliente.CodigoCidade);

        // As operações internas à UF do estado do destinatário terão direito ao crédito de FCP, na respectiva operação, calculado sobre a alíquota interna da UF de destino
        if (estadoCliente.Codigo == filial.Cidades?.CodigoEstado || (entidadeClassificacao?.NumeroClassificacao == 1 && (cliente.NumeroIndicadorInscricaoEstadual) == 3))
        {
            return BuscarFcpMaterialPorEstado(codigoMaterial, estadoCliente);
        }

        // Não utiliza FCP para a operação caso o cliente não esteja no mesmo estado da filial ou se o cliente não for contribuinte
        return decimal.Zero;
    }

    private decimal BuscarFcpMaterialPorEstado(int codigoMaterial, Estado estado)
    {
        var buscarMaterialFcpEstado = this._buscaMaterialFcpServico.BuscarFcpMaterialPorEstado(codigoMaterial, estado.Codigo);

        var porcentagemFcp = buscarMaterialFcpEstado?.PorcentagemFcpMaterial;

        // A null or zero rate on the material falls back to the state's default rate.
        if(porcentagemFcp > 0) 
            return porcentagemFcp.Value;

        return estado.PercentualFundoCombatePobreza;
    }

    /// <summary>
    /// Metodo criado a partir do legado do Delphi para ajustar a base de calculo do ICMS ST no Rio Grande do Sul para materiais que pertencem a um determinado grupo
    /// </summary>
    /// <returns>Retorna o valor da base de calculo do ICMS ST
    private decimal AjustarBaseIcmStRioGrandeDoSul(string tabela, string campo, int codigoLancamento, int codigoItem, int codigoEstado, decimal valorBaseIcmsSt, Material material)
    {
        bool pertenceGrupo = NcmPertenceGrupoRioGrandeSul(material.CodigoNcm, codigoEstado);

        if (!pertenceGrupo)
            return valorBaseIcmsSt;

        var percentualReducao = ObterValorDecimal(tabela, campo, codigoLancamento, material.Codigo, codigoItem, "PR_REDUCAO_ST");

        // This reverses the reduction. Example: a base of 70 with a 30% reduction becomes 70 /
        // 0.70 = 100. A reduction of 100% divides by zero and throws.
        return valorBaseIcmsSt / ((100 - percentualReducao) / 100);
    }

    public bool NcmPertenceGrupoRioGrandeSul(string codigoNcm, int codigoEstadoCliente)
    {
        // Only state code 23 goes through the grouping check; every other state returns false.
        if (codigoEstadoCliente != 23) 
            return false;

        var gruposEspecificos = new List<string>
        {
            "2203", "2204", "2205", "2206", "2207", "2208",
            "2401", "2402", "2403",
            "3301", "3302", "3303", "3304", "3305", "3306", "3307",
            "60119000"
        };

        // Matching is by prefix, so a four-digit code covers every NCM that starts with it. A null
        // NCM throws here.
        foreach (var grupo in gruposEspecificos)
        {
            if (codigoNcm.StartsWith(grupo))
                return true;
        }
        return false;
    }

    private decimal ObterValorDecimal(string tabela, string campo, int codigoLancamento, int codigoMaterial, int codigoItem, string nomeCampo)
    {
        // Table, column and field names are inserted directly into the SQL text.
        var resposta = this._contexto.ExecutarConsulta<decimal>(string.Format(@"SELECT {0} FROM {1} WHERE {2}.{3} = {4} AND CD_MATERIAL = {5} AND CD_ITEM = {6} ", nomeCampo, tabela, tabela, campo, codigoLancamento, codigoMaterial, codigoItem));

        // When no row matches, the result is 0.
        return resposta.FirstOrDefault();
    }
    #endregion
}
