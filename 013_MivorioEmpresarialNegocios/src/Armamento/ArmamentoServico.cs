/*
 * Links armament records to invoices and checks invoice items before a traffic guide is produced.
 * For a document type marked for future delivery, each item of an other-note launch is looked up
 * in the client's armament records, and a matching record gets its write-off date and invoice
 * fields updated. Separately, items returned by the guide-validation queries are turned into a
 * multi-line message naming the fields each item lacks, or an empty string when none are returned.
 * Three collaborators are built from the given context and one from a shared repository instance.
 */
using System;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Armamento;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Negocios.Armamento.Enum;
using Mivorio.Empresarial.Repositorio.Armamento;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas;
using System.Collections.Generic;
using System.Text;

namespace Mivorio.Empresarial.Negocios.Armamento
{
    public class ArmamentoServico
    {
        private readonly BuscaArmamentosServico _buscaArmamentosServico;
        private readonly OutrasNotasRepositorio _outrasNotasRepositorio;
        private readonly FaturamentoServicoBusca _faturamentoServicoBusca;
        private readonly BuscarOutrasNotasServico _buscarOutrasNotasServico;

        public ArmamentoServico(BancoContexto bancoContexto)
        {
            _buscaArmamentosServico = new BuscaArmamentosServico(bancoContexto);
            _outrasNotasRepositorio = new OutrasNotasRepositorio(RepositorioBaseEmpresarial.ObterInstancia);
            _faturamentoServicoBusca = new FaturamentoServicoBusca(bancoContexto);
            _buscarOutrasNotasServico = new BuscarOutrasNotasServico(bancoContexto);
        }

        public void VerificarAtualizarCamposReferenteOutrasNotas(int codigoLancamento, int codigoCliente, int codigoTipoDocumento, DateTime dataEmissao)
        {
            var tipoDocumento = _outrasNotasRepositorio.BuscarTipoDocumento(codigoTipoDocumento);

            // Only a type whose NumeroTipoEntregaFutura equals 1 goes on; any other value leaves
            // armament records untouched.
            if (tipoDocumento.NumeroTipoEntregaFutura != 1)
                return;

            var lstItens = _outrasNotasRepositorio.ObterNotasItem(codigoLancamento).ToList();

            lstItens.ForEach(item =>
            {
                BuscarAtualizarMateriaisRegistro(codigoCliente, item.CodigoMaterial, dataEmissao, codigoLancamento);
            });

        }

        private void BuscarAtualizarMateriaisRegistro(int codigoCliente, long codigoMaterial, DateTime dataEmissao, int codigoLancamento)
        {
            // Only the first matching record is updated, and an item with no record for this
            // client is skipped.
            var materialArmamento = _buscaArmamentosServico.BuscarRegistrosArmamentos(codigoCliente, codigoMaterial).FirstOrDefault();

            if (materialArmamento != null)
            {
                // The update is keyed on the record's material code together with the client, and
                // it stores the emission date and launch code.
                _buscaArmamentosServico.AtualizarCamposDataBaixaNotaFiscal(materialArmamento.CodigoMaterial, codigoCliente, dataEmissao, codigoLancamento);
            }
        }

        public string ValidarDadosItensGuiaTrafego(int codigoLancamento, Enum.TipoLancamentoEnum tipoLancamento)
        {
            List<string> listaErros = new List<string>();

            List<Material> lstItensNota = new List<Material>();
            // Sale notes use the billing query; every other launch type falls through to the
            // other-notes query.
            if (tipoLancamento == Enum.TipoLancamentoEnum.NotaVenda )
                lstItensNota = _faturamentoServicoBusca.BuscarItensNotaValidacaoGuiaTrafego(codigoLancamento);
            else
                lstItensNota = _buscarOutrasNotasServico.BuscarItensOutrasNotasValidacaoGuiaTrafego(codigoLancamento);

            // Every item the query returns is reported, so an empty result is the only way to get
            // "".
            if (lstItensNota.Count > 0)
            {
                StringBuilder msg = new StringBuilder();
                msg.Append("Dados inconsistentes para geração de Guia de Tráfego, verifique:");

                lstItensNota.ForEach(x =>
                {
                    StringBuilder itens = new StringBuilder();

                    itens.Append($"Código: {x.Codigo}");
                    // Example: code 5, brand 0, identification "AB" and control 0 gives "Código: 5
                    // | Marca | Controle de Armamento".
                    itens.Append($"{ValidarCampoItemGuiaFormulario(x.CodigoMarca.ToString(), " | Marca")}");
                    itens.Append($"{ValidarCampoItemGuiaFormulario(x.CodigoIdentificacao, " | Identificacao" )}");
                    itens.Append($"{ValidarCampoItemGuiaFormulario(x.CodigoControleArmamento.ToString(), " | Controle de Armamento" )}");

                    listaErros.Add(itens.ToString());
                });

                // Each item's text goes on its own line below the heading.
                listaErros.ForEach(x =>
                {
                    msg.AppendLine();
                    msg.Append(x);
                });

                return msg.ToString();
            }

            return "";
        }

        private string ValidarCampoItemGuiaFormulario(string campo, string descricao)
        {
            // Null, empty or exactly "0" count as missing, so a zero numeric code converted to
            // text is flagged like an absent value.
            if (!string.IsNullOrEmpty(campo) && campo != "0")
                return "";

            return descricao;
        }
    }
}
