-- Stand-in for the IQ server's Oracle tables: one table tX for each service family X_inq/_ins/_upd/_del,
-- its primary key the record's key. Loaded by stubs/db.sh; runs under sql_mode=ORACLE.

-- FormIQSY01
create table tiqsy01 (stat_mon varchar(6) not null, mat_kind varchar(40) not null, month_plan varchar(20), month_actual varchar(20),
  year_plan varchar(20), year_actual varchar(20), last_year varchar(20), stock_begin varchar(20), stock_end varchar(20),
  primary key (stat_mon, mat_kind));

-- IQFI01-05, IQFI08 and their masters
-- FormIQFI01
create table tiqfi01 (stat_mon varchar(6) not null, project_name varchar(60) not null, item_code varchar(40), month_qty varchar(20),
  month_amount varchar(20), year_amount varchar(20),
  primary key (stat_mon, project_name));

-- FormIQFI02
create table tiqfi02 (item_code varchar(40) not null, project_name varchar(60),
  primary key (item_code));

-- FormIQFI03
create table tiqfi03 (stat_mon varchar(6) not null, project_name varchar(60) not null, item_code varchar(40), company_code_flag varchar(40),
  month_amount varchar(20), year_amount varchar(20),
  primary key (stat_mon, project_name));
create table tacaam1 (company_code varchar(40) not null, company_cname varchar(60),
  primary key (company_code));
insert into tacaam1 (company_code, company_cname) values ('00', '合并帐套'), ('SM', '特材'), ('SS', '特钢'), ('ST', '示例物流'),
  ('SW', '示例钢铁'), ('WS', '示例钢铁分厂');

-- FormIQFI04
create table tiqfi04 (item_code varchar(40) not null, project_name varchar(60),
  primary key (item_code));

-- FormIQFI05
create table tiqfi05 (stat_mon varchar(4) not null, dept_l2_name varchar(60), dept_l2_code varchar(40) not null, year_budget varchar(20),
  adjust_budget varchar(20),
  primary key (stat_mon, dept_l2_code));
create table tiqfi06 (stat_mon varchar(6) not null, dept_l2_name varchar(60) not null, dept_l2_code varchar(40), month_budget varchar(20),
  month_actual varchar(20), year_actual varchar(20), year_budget varchar(20),
  primary key (stat_mon, dept_l2_name));

-- FormIQFI08
create table tiqfi08 (dept_l2_code varchar(40) not null, dept_l2_name varchar(60),
  primary key (dept_l2_code));
create table tiqfi09 (dept_l2_code varchar(40) not null, dept_l2_name varchar(60),
  primary key (dept_l2_code));
create table tacaami (dept_l1_code varchar(40), dept_l1_name varchar(60), dept_l2_code varchar(40) not null, dept_l2_name varchar(60),
  primary key (dept_l2_code));
insert into tacaami (dept_l1_code, dept_l1_name, dept_l2_code, dept_l2_name) values ('01', '炼铁厂', '0101', '炼铁一车间'),
  ('02', '炼钢厂', '0201', '炼钢一车间'), ('03', '轧钢厂', '0301', '热轧车间');


-- IQSY02-09
-- FormIQSY02
create table tiqsy02 (stat_mon varchar(6) not null, stat_value varchar(20),
  primary key (stat_mon));

-- FormIQSY03
create table tiqsy03 (stat_data varchar(8) not null, inspect_date varchar(8) not null, disobey_name varchar(40) not null,
  disobey_dept varchar(60), disobey_place varchar(60), disobey_content varchar(60), inspector varchar(40), deal_result varchar(60),
  remark varchar(60),
  primary key (stat_data, inspect_date, disobey_name));

-- FormIQSY04
create table tiqsy04 (stat_mon varchar(6) not null, seq_id varchar(20) not null, stat_item varchar(60), unit varchar(40),
  month_plan varchar(20), month_actual varchar(20), year_actual varchar(20), remark varchar(60),
  primary key (stat_mon, seq_id));

-- FormIQSY05
create table tiqsy05 (stat_mon varchar(6) not null, dept_l2_name varchar(60), dept_l2_code varchar(40) not null,
  stat_value varchar(20), remark varchar(60),
  primary key (stat_mon, dept_l2_code));

-- FormIQSY06
create table tiqsy06 (stat_mon varchar(6) not null, dept_l1_code varchar(40) not null, dept_l1_name varchar(60),
  stat_value varchar(20), remark varchar(60),
  primary key (stat_mon, dept_l1_code));

-- FormIQSY07
create table tiqsy07 (stat_data varchar(8) not null, secu_item varchar(60) not null, check_result varchar(60), remark varchar(60),
  primary key (stat_data, secu_item));

-- FormIQSY08
create table tiqsy08 (stat_mon varchar(6) not null, project_name varchar(60) not null, seq_no varchar(20),
  month_plan varchar(20), month_actual varchar(20), year_plan varchar(20), year_actual varchar(20),
  primary key (stat_mon, project_name));

-- FormIQSY09
create table tiqsy09 (stat_data varchar(8) not null, contract_code varchar(40) not null, contract_name varchar(60),
  customer_name varchar(60), contract_amount varchar(20), delivered_amount varchar(20), contract_money varchar(20), remark varchar(60),
  primary key (stat_data, contract_code));


-- IQMF14-18, IQMF24, IQMF25
-- FormIQMF14
create table tiqmf14 (stat_mon varchar(6) not null, dep_name varchar(40) not null, peak_elec varchar(20), flat_elec varchar(20),
  valley_elec varchar(20), month_elec varchar(20), last_month_elec varchar(20), year_elec varchar(20), last_year_elec varchar(20),
  primary key (stat_mon, dep_name));
create table tiqmf23 (stat_mon varchar(6) not null, project_name varchar(60) not null, month_elec varchar(20),
  primary key (stat_mon, project_name));

-- FormIQMF15
create table tiqmf15 (stat_mon varchar(6) not null, dep_name varchar(40) not null, month_plan varchar(20), month_actual varchar(20),
  year_plan varchar(20), year_actual varchar(20), last_year varchar(20),
  primary key (stat_mon, dep_name));

-- FormIQMF16
create table tiqmf16 (stat_mon varchar(6) not null, dep_name varchar(40) not null, month_vol varchar(20), year_vol varchar(20),
  primary key (stat_mon, dep_name));

-- FormIQMF17
create table tiqmf17 (stat_mon varchar(6) not null, dep_name varchar(40) not null, fresh_water varchar(20), soft_water varchar(20),
  pure_water varchar(20), cycle_water varchar(20), oxygen varchar(20), nitrogen varchar(20), argon varchar(20),
  compressed_air varchar(20), coal_gas varchar(20),
  primary key (stat_mon, dep_name));

-- FormIQMF18
create table tiqmf18 (stat_mon varchar(6) not null, stock_yard_code varchar(40) not null, stock_no varchar(40), heat_no varchar(40),
  sg_sign varchar(40), sg_std varchar(40), mat_thick varchar(20), mat_width varchar(20), mat_length varchar(20), mat_weight varchar(20),
  primary key (stat_mon, stock_yard_code));

-- FormIQMF24
create table tiqmf24 (item_code varchar(40) not null, project_name varchar(60),
  primary key (item_code));

-- FormIQMF25
create table tiqmf25 (rec_creator varchar(40), rec_create_time varchar(20), rec_revisor varchar(40), rec_revise_time varchar(20),
  archive_flag varchar(1), economic_indi varchar(40) not null, eco_indi_name varchar(60), eco_indi_unit varchar(40),
  factory_code varchar(40), factory_name varchar(60),
  primary key (economic_indi));


-- IQMF26-29, IQQU01, IQQU02
-- FormIQMF26
create table tiqmf26 (rec_creator varchar(40), rec_create_time varchar(20), rec_revisor varchar(40), rec_revise_time varchar(20),
  archive_flag varchar(1), serial_no varchar(40) not null, project_name varchar(60),
  primary key (serial_no));

-- FormIQMF27
create table tiqmf27 (stat_mon varchar(6) not null, dc_name varchar(60) not null, power_generation varchar(20), power_supplied varchar(20),
  primary key (stat_mon, dc_name));

-- FormIQMF28
create table tiqmf28 (item_code varchar(40) not null, tc_item varchar(60),
  primary key (item_code));

-- FormIQMF29
create table tiqmf29 (item_code varchar(40) not null, iron_hot_charge_item varchar(60),
  primary key (item_code));

-- FormIQQU01
create table tiqqu01 (stat_mon varchar(6) not null, project_name varchar(60), rma_no varchar(40) not null, objection_amount varchar(20),
  primary key (stat_mon, rma_no));

-- FormIQQU02
create table tiqqu02 (rma_no varchar(40) not null, project_name varchar(60),
  primary key (rma_no));


-- IQMF07-13
-- FormIQMF07
create table tiqmf07 (stat_data varchar(8) not null, project_name varchar(60) not null, day_vol varchar(20), item_code varchar(40) not null,
  remark varchar(60),
  primary key (stat_data, project_name, item_code));

-- FormIQMF08
create table tiqmf08 (stat_mon varchar(6) not null, dep_name varchar(60) not null, coke_oven_gas varchar(20), blast_furnace_gas varchar(20),
  converter_gas varchar(20), natural_gas varchar(20), oxygen varchar(20), nitrogen varchar(20), argon varchar(20), fresh_water varchar(20),
  circulating_water varchar(20), soft_water varchar(20), power varchar(20),
  primary key (stat_mon, dep_name));

-- FormIQMF09
create table tiqmf09 (stat_mon varchar(6) not null, dep_name varchar(60) not null, coke_oven_gas varchar(20), blast_furnace_gas varchar(20),
  converter_gas varchar(20), natural_gas varchar(20), oxygen varchar(20), nitrogen varchar(20), argon varchar(20), fresh_water varchar(20),
  circulating_water varchar(20), soft_water varchar(20), power varchar(20),
  primary key (stat_mon, dep_name));

-- FormIQMF10
create table tiqmf10 (stat_mon varchar(6) not null, depart_name varchar(60) not null, meter_begin varchar(20), meter_end varchar(20),
  multiplier varchar(20), meter_kwh varchar(20), loss_kwh varchar(20), adjust_kwh varchar(20), prod_kwh varchar(20), nonprod_kwh varchar(20),
  total_kwh varchar(20),
  primary key (stat_mon, depart_name));
create table tiqmf22 (stat_mon varchar(6) not null, project_name varchar(60) not null, elec_qty varchar(20),
  primary key (stat_mon, project_name));

-- FormIQMF11
create table tiqmf11 (stat_mon varchar(6) not null, dep_name varchar(60) not null, water_vol varchar(20), steam_vol varchar(20), oxygen_vol varchar(20),
  primary key (stat_mon, dep_name));

-- FormIQMF12
create table tiqmf12 (stat_mon varchar(6) not null, dep_name varchar(60) not null, count_total varchar(20), chem_count varchar(20),
  phys_count varchar(20), gas_count varchar(20),
  primary key (stat_mon, dep_name));
-- The totals the server keeps: the sum of the row's figures on every insert and update, an empty figure 0.
create or replace function figure(v varchar(20)) returns decimal(30, 10) deterministic return cast(coalesce(nullif(v, ''), '0') as decimal(30, 10));
create trigger tiqmf12_ins before insert on tiqmf12 for each row set new.count_total = cast(figure(new.chem_count) + figure(new.phys_count) + figure(new.gas_count) as double);
create trigger tiqmf12_upd before update on tiqmf12 for each row set new.count_total = cast(figure(new.chem_count) + figure(new.phys_count) + figure(new.gas_count) as double);

-- FormIQMF13
create table tiqmf13 (stat_mon varchar(6) not null, unit_name varchar(60) not null, sum_amt varchar(20), power_amt varchar(20), water_amt varchar(20),
  gas_amt varchar(20), oxygen_amt varchar(20), steam_amt varchar(20), other_amt varchar(20),
  primary key (stat_mon, unit_name));
create trigger tiqmf13_ins before insert on tiqmf13 for each row set new.sum_amt = cast(figure(new.power_amt) + figure(new.water_amt) + figure(new.gas_amt)
  + figure(new.oxygen_amt) + figure(new.steam_amt) + figure(new.other_amt) as double);
create trigger tiqmf13_upd before update on tiqmf13 for each row set new.sum_amt = cast(figure(new.power_amt) + figure(new.water_amt) + figure(new.gas_amt)
  + figure(new.oxygen_amt) + figure(new.steam_amt) + figure(new.other_amt) as double);


-- IQMF01-06
-- FormIQMF01
create table tiqmf01 (stat_data varchar(8) not null, tc_item varchar(60) not null, item_code varchar(40), day_plan varchar(20),
  day_output varchar(20), month_output varchar(20), year_output varchar(20),
  primary key (stat_data, tc_item));
create table tiqmf19 (stat_data varchar(8) not null, iron_hot_charge_item varchar(60) not null, item_code varchar(40), charge_qty varchar(20),
  primary key (stat_data, iron_hot_charge_item));

-- FormIQMF02
create table tiqmf02 (stat_date varchar(8) not null, eco_indi_name varchar(60) not null, economic_indi varchar(40), eco_indi_unit varchar(40),
  day_value varchar(20), month_value varchar(20), plan_value varchar(20), remark varchar(60),
  primary key (stat_date, eco_indi_name));

-- FormIQMF03
create table tiqmf03 (stat_data varchar(8) not null, inv_name varchar(60) not null, inv_name_code varchar(40), inv_qty varchar(20),
  primary key (stat_data, inv_name));
create table tiqmf20 (stat_data varchar(8) not null, power_price_item varchar(60) not null, power_price_item_code varchar(40), power_price varchar(20),
  primary key (stat_data, power_price_item));
create table tiqmf21 (stat_data varchar(8) not null, trans_item_name varchar(60) not null, trans_item_code varchar(40), trans_qty varchar(20),
  primary key (stat_data, trans_item_name));

-- FormIQMF04
create table tiqmf04 (inv_name_code varchar(40) not null, inv_name varchar(60),
  primary key (inv_name_code));

-- FormIQMF05
create table tiqmf05 (power_price_item_code varchar(40) not null, power_price_item varchar(60),
  primary key (power_price_item_code));

-- FormIQMF06
create table tiqmf06 (trans_item_code varchar(40) not null, trans_item_name varchar(60),
  primary key (trans_item_code));


-- IQSA01-06, IQSA05A, IQSA05B and their masters
-- FormIQSA01
create table tiqsa01 (serial_no varchar(40) not null, code_name varchar(60), code_desc varchar(60), remark varchar(60),
  primary key (serial_no));

-- FormIQSA02
create table tiqsa02 (area_code varchar(40) not null, area_name varchar(60), area_class varchar(40),
  primary key (area_code));

-- FormIQSA03
create table tiqsa03 (fnuc_code varchar(40) not null, fnuc_name varchar(60),
  primary key (fnuc_code));

-- FormIQSA04
create table tiqsa04 (stat_data varchar(8) not null, notify_no varchar(40) not null, cust_name varchar(60), notify_weight varchar(20),
  remark varchar(60),
  primary key (stat_data, notify_no));

-- FormIQSA05
create table tiqsa05 (mat_mark varchar(40) not null, sg_sign varchar(60), sg_code varchar(40) not null, pricen1 varchar(20),
  stat_mon varchar(6) not null, pricen2 varchar(20), pricen3 varchar(20), pricen4 varchar(20), pricen5 varchar(20), pricen6 varchar(20),
  primary key (stat_mon, mat_mark, sg_code));
create table tiqsa05_d (ccode varchar(40) not null, cname varchar(60),
  primary key (ccode));
insert into tiqsa05_d (ccode, cname) values ('RB01', '热轧板卷');
insert into tiqsa05_d (ccode, cname) values ('CB01', '冷轧板卷');
insert into tiqsa05_d (ccode, cname) values ('ZB01', '中厚板');
insert into tiqsa05_d (ccode, cname) values ('XC01', '线材');

-- FormIQSA05A
create table tiqsa05a (ccode varchar(40) not null, weight varchar(20),
  primary key (ccode));

-- FormIQSA05B
create table tiqsa05b (ccode varchar(40) not null, sg_code varchar(40) not null, sg_sign varchar(60),
  primary key (ccode, sg_code));
create table tiqsa05b_d (ccode varchar(40) not null, cname varchar(60),
  primary key (ccode));
insert into tiqsa05b_d (ccode, cname) values ('W01', '国外热轧');
insert into tiqsa05b_d (ccode, cname) values ('W02', '国外冷轧');
insert into tiqsa05b_d (ccode, cname) values ('W03', '国外中厚板');
create table tiqsa05b_e (sg_code varchar(40) not null, sg_sign varchar(60),
  primary key (sg_code));
insert into tiqsa05b_e (sg_code, sg_sign) values ('Q235B', 'Q235B碳素结构钢');
insert into tiqsa05b_e (sg_code, sg_sign) values ('Q345B', 'Q345B低合金高强度钢');
insert into tiqsa05b_e (sg_code, sg_sign) values ('SPHC', 'SPHC热轧酸洗板');
insert into tiqsa05b_e (sg_code, sg_sign) values ('SPCC', 'SPCC冷轧板');

-- FormIQSA06
create table tiqsa06 (stat_mon varchar(6) not null, order_no varchar(40) not null, heat_no varchar(40) not null, theory_weight varchar(20),
  actual_weight varchar(20), ton_rate varchar(20),
  primary key (stat_mon, order_no, heat_no));
create table tiqsa06_d (order_no varchar(40) not null, cust_name varchar(60),
  primary key (order_no));
insert into tiqsa06_d (order_no, cust_name) values ('HT0001', '示例机械厂');
insert into tiqsa06_d (order_no, cust_name) values ('HT0002', '示例造船厂');
create table tiqsa06_e (order_no varchar(40) not null, heat_no varchar(40) not null,
  primary key (order_no, heat_no));
insert into tiqsa06_e (order_no, heat_no) values ('HT0001', 'L10001');
insert into tiqsa06_e (order_no, heat_no) values ('HT0001', 'L10002');
insert into tiqsa06_e (order_no, heat_no) values ('HT0002', 'L20001');

-- Class1_sm
create table tep02 (code_class varchar(40) not null, code varchar(40) not null, code_desc_1_content varchar(60),
  primary key (code_class, code));
insert into tep02 (code_class, code, code_desc_1_content) values ('MAT_MARK', '国内', '国内产品');
insert into tep02 (code_class, code, code_desc_1_content) values ('MAT_MARK', '国外', '国外产品');
insert into tep02 (code_class, code, code_desc_1_content) values ('UNIT', 't', '吨');
insert into tep02 (code_class, code, code_desc_1_content) values ('UNIT', 'wt', '万吨');

