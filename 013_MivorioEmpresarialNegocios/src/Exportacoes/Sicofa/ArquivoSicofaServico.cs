/*
 * Builds the rows of a firearm sale export: each row of type LayoutSicofa is built from an invoice
 * or another issued note, with the buyer, the weapon, and the manufacturer code from the branch.
 * GerarArquivo first stores its filter arguments in per-thread static fields. It then fills one
 * shared list from two lookups, one for invoices and one for other notes, using two overloads of
 * the same extension method, and returns the list sorted. A source record whose data cannot be
 * read is left out of the result with no error reported.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities.Exportacoes.Sicofa;
using Mivorio.Empresarial.Utilitarios;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Sicofa
{
    public static partial class ArquivoSicofaServico
    {
        #region CAMPOS PRIVADOS

        /// <summary>
        /// These fields are static and kept per thread. GerarArquivo overwrites them on each
        /// call, so each call reads only the filter values set on its own thread.
        /// </summary>
        [ThreadStatic]
        private static BancoContexto _contexto;
        [ThreadStatic]
        private static DateTime _dataInicial;
        [ThreadStatic]
        private static DateTime _dataFinal;
        [ThreadStatic]
        private static int _codigoEmpresa;
        [ThreadStatic]
        private static int _codigoFilial;

        #endregion

        #region MÉTODOS EXTERNOS

        /// <summary>
        /// Returns a new list on each call. Records from the invoice lookup are added before those
        /// from the other-notes lookup, and the final sort decides the order of the output.
        /// </summary>
        public static List<LayoutSicofa> GerarArquivo(
           BancoContexto contexto,
           DateTime dataInicial,
           DateTime dataFinal,
           int codigoEmpresa,
           int codigoFilial
        )
        {
            var listaRegistros = new List<LayoutSicofa>();
            // Runs before the two lookups so that the per-thread fields already hold this call's
            // context, period, company and branch when the lookups start.
            DefinirPropriedades(contexto, dataInicial, dataFinal, codigoEmpresa, codigoFilial);
            listaRegistros.GerarDadosLayoutSicofa(BuscarArmamentoNotaFiscal());
            listaRegistros.GerarDadosLayoutSicofa(BuscarArmamentoOutrasNotas());

            // The sort compares the dd/MM/yyyy text, not a date value. A record whose
            // DataGeracaoNsu is null has an empty string here, so it comes before every dated
            // record.
            return listaRegistros.OrderBy(x => x.Data_nota_fiscal).ToList();

        }

        #endregion

        #region MÉTODOS INTERNOS

        /// <summary>
        /// Adds one row to listaRegistros for each note in listaLancamento. The weapon fields come
        /// from the first registration and its first weapon. The weapon status is taken from the
        /// note's document type, where the invoice overload uses a fixed value.
        /// </summary>
        private static void GerarDadosLayoutSicofa(this List<LayoutSicofa> listaRegistros, List<OutrasNotasEmitidas> listaLancamento)
        {
            // A source record can yield at most one row. A note with several registrations or
            // weapons still contributes only the first of each.
            foreach (var objeto in listaLancamento)
            {
                // Any exception while a row is being built is caught and ignored. For example,
                // First() on an empty RegistrosArmamentos, or a null Entidade, Cidades or Filial,
                // skips that note and the loop goes on to the next one.
                try
                {
                    // Geracao_arquivo_data reads DateTime.Now separately for each row. A run that
                    // crosses midnight can therefore give rows different generation dates.
                    LayoutSicofa lancamento = new()
                    {
                        //Campos Obrigatorios
                        Tipo_negocio_fab = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.RegistrosArmamentos.First().NumeroTipoNegociacao.ToString(), 0, 2),
                        Cod_fab = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Filial.NumeroFabricanteDfpc, 0, 2),
                        Marca_arma = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.RegistrosArmamentos.First().Materiais.MateriaisMarcas.Descricao, 0, 15),
                        Especie_arma = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.RegistrosArmamentos.First().Armamentos.First().TiposArmamentos.DescricaoDescricao, 0, 20),
                        Modelo_arma = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.RegistrosArmamentos.First().Armamentos.First().MateriaisModelos.DescricaoModelo, 0, 20),
                        Calibre_arma = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.RegistrosArmamentos.First().Armamentos.First().CalibresArmamentos.DescricaoDescricao, 0, 50),
                        Nr_serie_arma = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.OutrasNotasItemNumeroSerie.DescricaoNumeroSerie, 0, 20),
                        Situação_arma_ind = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.TipoDocumento.NumeroSituacaoArmamento.ToString(), 0, 2),
                        CNPJ_clie = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.NumeroCPFCNPJSemFormatacao, 0, 14),
                        Data_nota_fiscal = objeto.DataGeracaoNsu is null ? "" : objeto.DataGeracaoNsu.Value.ToString("dd/MM/yyyy"),
                        Nota_fiscal_venda = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.NumeroDocumento, 0, 20),

                        //Campo Opcionais
                        Razao_social_comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Nome, 0, 50),
                        Endereco_comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Endereco, 0, 40),
                        Bairro_comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Bairro, 0, 30),
                        Municipio_comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Cidades.Nome, 0, 40),
                        UF_comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Cidades.Uf, 0, 2),
                        CEP_Comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.CEP, 0, 8),
                        Telefone_Comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Telefone, 0, 13),
                        Pais_comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Cidades.Estados.EnderecosPaises.DescricaoPais, 0, 30),
                        CR_Comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.RegistrosArmamentos.First().DescricaoRegistro, 0, 20),
                        Geracao_arquivo_data = Convert.ToString(DateTime.Now.ToString("dd/MM/yyyy")),
                        Idt_Cliente = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Rg, 0, 14),
                        Org_exp = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.DescricaoOrgaoExpedidorRg, 0, 6),
                        Nome_cliente = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Nome, 0, 50)
                    };

                    // This line is reached only when every field above was read without an
                    // exception, so a row is never added half-filled.
                    listaRegistros.Add(lancamento);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Same mapping as the other-notes overload, but for invoices. The serial number comes from
        /// NotaFiscalItemNumeroSerie, and the weapon status is always the literal "V" instead of a
        /// value read from a document type.
        /// </summary>
        private static void GerarDadosLayoutSicofa(this List<LayoutSicofa> listaRegistros, List<NotaFiscal> listaLancamento)
        {
            foreach (var objeto in listaLancamento)
            {
                try
                {
                    // Every field except the status and the two dates goes through
                    // UtilitarioTexto.RetornarTamanhoEspecifico with a start of 0 and a width
                    // specific to that field. Both overloads use the same widths for the fields
                    // they share.
                    var lancamento = new LayoutSicofa
                    {
                        //Campos Obrigatorios
                        Tipo_negocio_fab = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.RegistrosArmamentos.First().NumeroTipoNegociacao.ToString(), 0, 2),
                        Cod_fab = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Filial.NumeroFabricanteDfpc, 0, 2),
                        Marca_arma = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.RegistrosArmamentos.First().Materiais.MateriaisMarcas.Descricao, 0, 15),
                        Especie_arma = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.RegistrosArmamentos.First().Armamentos.First().TiposArmamentos.DescricaoDescricao, 0, 20),
                        Modelo_arma = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.RegistrosArmamentos.First().Armamentos.First().MateriaisModelos.DescricaoModelo, 0, 20),
                        Calibre_arma = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.RegistrosArmamentos.First().Armamentos.First().CalibresArmamentos.DescricaoDescricao, 0, 50),
                        Nr_serie_arma = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.NotaFiscalItemNumeroSerie.DescricaoNumeroSerie, 0, 20),
                        Situação_arma_ind = "V",
                        CNPJ_clie = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.NumeroCPFCNPJSemFormatacao, 0, 14),
                        Data_nota_fiscal = objeto.DataGeracaoNsu is null ? "" : objeto.DataGeracaoNsu.Value.ToString("dd/MM/yyyy"),
                        Nota_fiscal_venda = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.NumeroDocumento, 0, 20),

                        //Campo Opcionais
                        Razao_social_comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Nome, 0, 50),
                        Endereco_comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Endereco, 0, 40),
                        Bairro_comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Bairro, 0, 30),
                        Municipio_comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Cidades.Nome, 0, 40),
                        UF_comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Cidades.Uf, 0, 2),
                        CEP_Comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.CEP, 0, 8),
                        Telefone_Comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Telefone, 0, 13),
                        Pais_comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Cidades.Estados.EnderecosPaises.DescricaoPais, 0, 30),
                        CR_Comprador = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.RegistrosArmamentos.First().DescricaoRegistro, 0, 20),
                        Geracao_arquivo_data = Convert.ToString(DateTime.Now.ToString("dd/MM/yyyy")),
                        Idt_Cliente = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Rg, 0, 14),
                        Org_exp = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.DescricaoOrgaoExpedidorRg, 0, 6),
                        Nome_cliente = UtilitarioTexto.RetornarTamanhoEspecifico(objeto.Entidade.Nome, 0, 50),
                    };

                    // As in the other overload, an exception anywhere in the initializer above
                    // drops this invoice from the export without a trace.
                    listaRegistros.Add(lancamento);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Stores the filters in the ThreadStatic fields, replacing whatever an earlier call on the
        /// same thread left there.
        /// </summary>
        private static void DefinirPropriedades(BancoContexto contexto, DateTime dataInicial, DateTime dataFinal, int codigoEmpresa, int codigoFilial)
        {
            _contexto = contexto;
            _dataInicial = dataInicial;
            // Moves the end of the period to the last second of the day. For example, a dataFinal
            // at 00:00:00 becomes 23:59:59 of the same day. A dataFinal that already has a time of
            // 10:00 becomes 09:59:59 of the next day.
            _dataFinal = dataFinal.AddHours(23).AddMinutes(59).AddSeconds(59);
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
        }
        #endregion

    }
}
